#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Types;

#endregion

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// This class interprets another channel as indirect indexed with an x-Channel
    /// </summary>
    public class IndirectIndexedNumericVector : NumericVector
    {
        #region Data members

        /// <summary>
        /// x-channel of the inner channel
        /// </summary>
        private readonly NumericVector vectorX;

        /// <summary>
        /// inner channel
        /// </summary>
        private readonly NumericVector vector;

        /// <summary>
        /// relative time of the inner channel
        /// </summary>
        protected readonly NumericVector relativeTimeChannel;

        /// <summary>
        /// absolute time of the inner channel
        /// </summary>
        protected readonly NumericVector absoluteTimeChannel;

        /// <summary>
        /// the mode in which the inner index is searched, rounding or not
        /// </summary>
        protected readonly SearchType roundMode;

        #endregion Data members

        #region Provided Services

        #region Properties

        /// <summary>
        /// get the NumericVector that provides the x-axis of the xy-vector
        /// </summary>
        public NumericVector X
        {
            get { return vectorX; }
        }

        /// <summary>
        /// get the NumericVector that provides the time axis of the xy-vector
        /// </summary>
        public NumericVector InnerNumericVector
        {
            get { return vector; }
        }

        /// <summary>
        /// inner NumericVector Changed: update notification of the IndirectIndexedNumericVector
        /// </summary>
        private void OnInnerNumericVectorChanged(object sender, DataNode.ChangedEventArgs changedEventArgs)
        {
            // Each change of the inner signal is re-registered on this view, so listeners of the
            // view are notified without subscribing to the inner signal.
            foreach (DataNode.Change change in changedEventArgs.Changes)
            {
                RegisterChangeForNotification(change);
            }
        }

        /// <summary>
        /// get the symbol of the inner signal
        /// </summary>
        public override Image Symbol
        {
            get { return InnerNumericVector.Symbol; }
        }

        /// <summary>
        /// Clear resources associated with this instance.
        /// </summary>
        /// <param name="disposing">'true', if called from Dispose method. 'false', if called from destructor.</param>
        protected override void Dispose(bool disposing)
        {
            // The handler is detached on both the dispose and the destructor path, because it was
            // attached unconditionally in the constructor.
            vector.Changed -= OnInnerNumericVectorChanged;
            base.Dispose(disposing);
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Protected constructor of an IndirectIndexedNumericVector.  An object of this class can only be created with the static method CreateIndirectIndexedNumericVector.
        /// </summary>
        protected IndirectIndexedNumericVector(NumericVector x, NumericVector vector, NumericVector relativeTime, NumericVector absoluteTime, bool round)
        {
            // With rounding, an x time that falls between two samples maps to the nearest earlier
            // sample, for example x time 1.7 s on samples at 1.0 s and 2.0 s picks the 1.0 s
            // sample. Without rounding only an exact time match hits, so most points of an x-axis
            // sampled differently come out as no-value.
            roundMode = round ? SearchType.CrossingPrevious : SearchType.Equals;

            vectorX = x;
            this.vector = vector;
            this.relativeTimeChannel = relativeTime;
            this.absoluteTimeChannel = absoluteTime;
            // The view belongs to the same data group as the inner signal.
            DataGroup = vector.DataGroup;

            // The subscription is removed again in Dispose; without that the inner signal would
            // keep this view alive and keep forwarding changes to it.
            this.vector.Changed += OnInnerNumericVectorChanged;
        }

        /// <summary>
        /// create an IndirectIndexedNumericVector
        /// </summary>
        public static IndirectIndexedNumericVector CreateIndirectIndexedNumericVector(NumericVector xVector,
            NumericVector vector,
            NumericVector relativeTimeChannel,
            NumericVector absoluteTimeChannel,
            bool round,
            ProcessingType type)
        {
            // Every variant receives the same arguments; the type only chooses which subclass
            // overrides the per-point value lookup. Any unlisted processing type gives the plain
            // view, which returns the single found sample.
            switch (type)
            {
                case (ProcessingType.Maximum):
                    return new IndirectIndexedNumericVectorOperationMaximum(xVector, vector, relativeTimeChannel, absoluteTimeChannel, round);

                case (ProcessingType.Minimum):
                    return new IndirectIndexedNumericVectorOperationMinimum(xVector, vector, relativeTimeChannel, absoluteTimeChannel, round);

                case (ProcessingType.Mean):
                    return new IndirectIndexedNumericVectorOperationMean(xVector, vector, relativeTimeChannel, absoluteTimeChannel, round);
                default:
                    return new IndirectIndexedNumericVector(xVector, vector, relativeTimeChannel, absoluteTimeChannel, round);
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Pending changes of the inner signal are flushed as well, because this view reports the
        /// inner signal's changes as its own.
        /// </summary>
        internal override void NotifyPendingChangesRecursively()
        {
            base.NotifyPendingChangesRecursively();

            InnerNumericVector.NotifyPendingChangesRecursively();
        }

        /// <summary>
        /// get the types of entities containing a change
        /// </summary>
        protected internal override DataNode.ModifiedEntityType ModifiedEntitiesTypes
        {
            get
            {
                // The view counts as modified whenever either it or the inner signal has a pending
                // change.
                return base.ModifiedEntitiesTypes | InnerNumericVector.ModifiedEntitiesTypes;
            }
        }

        /// <summary>
        /// en-/disable the change tracking for this node
        /// </summary>
        internal override bool IsChangeTrackingEnabled
        {
            set
            {
                // Tracking is switched on both nodes together so that the combined modified state
                // and the notifications stay consistent.
                base.IsChangeTrackingEnabled = value;
                InnerNumericVector.IsChangeTrackingEnabled = value;
            }
        }

        /// <summary>
        /// mark all pending changes as applied
        /// </summary>
        public override void MarkAsUnmodified()
        {
            base.MarkAsUnmodified();
            InnerNumericVector.MarkAsUnmodified();
        }

        /// <summary>
        /// indexer of the data
        /// </summary>
        public override double this[int index]
        {
            get
            {
                // NaN is the result for every x point whose time finds no sample of the signal,
                // which is why IsNoValueUsed is always true.
                double result = double.NaN;

                // get the relative time (in seconds) of the indexed value
                double relativeTimeOfIndexedValue = X.GetValueAsRelativeSeconds(index);

                // determine the inner time-index
                int innerIndex = relativeTimeChannel.IndexOf(relativeTimeOfIndexedValue, roundMode);

                // The inner index is bounded by InnerNumericVector.Count, not by
                // relativeTimeChannel, so a time channel longer than the signal yields NaN for the
                // extra points instead of reading past the end of the signal.
                if (innerIndex >= 0 && innerIndex < InnerNumericVector.Count)
                {
                    // Both the x index and the inner index are passed on, so overriding variants
                    // can aggregate over a range instead of reading a single sample.
                    result = GetCurrentValueOfInnerNumericVector(index, innerIndex);
                }

                return result;
            }
        }

        /// <summary>
        /// get the current value of the inner numeric vector
        /// </summary>
        /// <param name="index">the index of the XY vector to be retrieved</param>
        /// <param name="innerIndex">the index of the given inner NumericVector</param>
        protected virtual double GetCurrentValueOfInnerNumericVector(int index, int innerIndex)
        {
            return InnerNumericVector[innerIndex];
        }

        /// <summary>
        /// gets/sets the name of the channel
        /// </summary>
        public override string Name
        {
            get
            {
                return InnerNumericVector.Name;
            }
            set
            {
                // The name is written to both nodes, while the getter reads it only from the inner
                // signal.
                base.Name = value;
                InnerNumericVector.Name = value;
            }
        }

        /// <summary>
        /// get number of values
        /// </summary>
        public override int Count
        {
            get
            {
                // The length follows the x-axis and not the inner signal; every x point produces
                // one value, even if that value is a no-value.
                return vectorX.GetValueCount();
            }
        }

        public override int GetValueCount()
        {
            return Count;
        }

        /// <summary>
        /// gets or sets the comment
        /// </summary>
        public override string Comment
        {
            get
            {
                return InnerNumericVector.Comment;
            }
            set
            {
                InnerNumericVector.Comment = value;
            }
        }

        /// <summary>
        /// get the formatted value, by using the format of the inner numeric vector and applying a transformation
        /// </summary>
        public override string GetFormattedValue(int index)
        {
            // Points without a matching sample are shown as the resource no-value text instead of
            // a formatted number.
            string result = Resources.NO_VALUE;

            // get the relative time (in seconds) of the indexed value
            double relativeTimeOfIndexedValue = X.GetValueAsRelativeSeconds(index);

            // determine the inner time-index
            int innerIndex = relativeTimeChannel.IndexOf(relativeTimeOfIndexedValue, roundMode);

            if (innerIndex >= 0 && innerIndex < InnerNumericVector.Count)
            {
                result = GetFormattedValueOfInnerNumericVector(index, innerIndex);
            }

            return result;
        }

        /// <summary>
        /// get the formatted value of the inner numeric vector, by using the format of the inner numeric vector and applying a transformation
        /// </summary>
        /// <param name="index">the index of the XY vector to be retrieved</param>
        /// <param name="innerIndex">the index of the given inner NumericVector</param>
        protected virtual string GetFormattedValueOfInnerNumericVector(int index, int innerIndex)
        {
            return InnerNumericVector.GetFormattedValue(innerIndex);
        }

        /// <summary>
        /// gets the transformation-mode
        /// </summary>
        public override TransformationMode TransformationMode
        {
            get
            {
                return InnerNumericVector.TransformationMode;
            }
        }

        /// <summary>
        /// gets the transformation of the channel
        /// </summary>
        public override Transformation Transformation
        {
            get
            {
                return InnerNumericVector.Transformation;
            }
        }

        /// <summary>
        /// gets the info whether the time is in time-format or numerical format
        /// </summary>
        public override bool IsTimeFormat
        {
            get
            {
                return InnerNumericVector.IsTimeFormat;
            }
        }

        /// <summary>
        /// info whether the time is relative time
        /// </summary>
        public override bool IsRelativeTime
        {
            get
            {
                return InnerNumericVector.IsRelativeTime;
            }
        }

        /// <summary>
        /// get whether channel is implicit
        /// </summary>
        public override bool IsImplicit
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// gets the start value of an implicit Channel
        /// </summary>
        public override double ImplicitStartValue
        {
            get
            {
                return Double.NaN;
            }
        }

        /// <summary>
        /// gets the delta value of an implicit Channel
        /// </summary>
        public override double ImplicitDeltaValue
        {
            get
            {
                return Double.NaN;
            }
        }

        /// <summary>
        /// gets/sets the used unit
        /// </summary>
        public override string Unit
        {
            get
            {
                return InnerNumericVector.Unit;
            }
            set
            {
                InnerNumericVector.Unit = value;
            }
        }

        /// <summary>
        /// gets/sets the reference value
        /// </summary>
        public override string Reference
        {
            get
            {
                return InnerNumericVector.Reference;
            }
            set
            {
                InnerNumericVector.Reference = value;
            }
        }

        /// <summary>
        /// get the absolute time of the value at the given position
        /// </summary>
        public override DateTime GetValueAsDateTime(int index)
        {
            DateTime result = DateTime.MinValue;

            // if there is no absolute time, return min date time
            if (absoluteTimeChannel == null)
            {
                return result;
            }

            // The time used here is the time of the matched inner sample, not the x time, so with
            // rounding it can lie earlier than the x point.
            double relativeTime = GetValueAsRelativeSeconds(index);
            if (double.IsNaN(relativeTime))
            {
                return result;
            }

            // evaluate the relative time value (in seconds) to an absolute time [start-time + relative value]
            result = absoluteTimeChannel.GetValueAsDateTime(0);

            return result.AddSeconds(relativeTime);
        }

        /// <summary>
        /// returns the value with DateTime format (used for time axis)
        /// </summary>
        /// <param name="index">index of element</param>
        public override DateTime GetValueAsDisplayDateTime(int index)
        {
            DateTime result = DateTime.MinValue;

            if (absoluteTimeChannel == null)
            {
                return result;
            }

            double relativeTime = GetValueAsRelativeSeconds(index);
            if (double.IsNaN(relativeTime))
            {
                return result;
            }

            // Same start-plus-offset rule as GetValueAsDateTime, using the display form of the
            // start time.
            result = absoluteTimeChannel.GetValueAsDisplayDateTime(0);

            return result.AddSeconds(relativeTime);
        }

        /// <summary>
        /// get relative time value of the value at the given postion in seconds
        /// </summary>
        public override double GetValueAsRelativeSeconds(int index)
        {
            double result = double.NaN;

            // get the relative time (in seconds) of the indexed value
            double relativeTimeOfIndexedValue = X.GetValueAsRelativeSeconds(index);

            // determine the inner time-index
            int innerIndex = relativeTimeChannel.IndexOf(relativeTimeOfIndexedValue, roundMode);

            if (innerIndex >= 0 && innerIndex < InnerNumericVector.Count)
            {
                // The time is read from the relative time channel at the found index, which makes
                // it the exact sample time, not the queried x time.
                result = relativeTimeChannel[innerIndex];
            }

            return result;
        }

        /// <summary>
        /// get the zero absolute time for the relative time
        /// </summary>
        public override DateTime RelativeTimeZeroPoint
        {
            get
            {
                return InnerNumericVector.RelativeTimeZeroPoint;
            }
        }

        /// <summary>
        /// gets whether the channel use no-value concept
        /// </summary>
        public override bool IsNoValueUsed
        {
            get
            {
                // if there is no value outside the range, return NaN
                return true;
            }
        }

        /// <summary>
        /// gets whether a value is a no value
        /// </summary>
        public override bool IsNoValue(int index)
        {
            // A point counts as a no-value when the indexer gives NaN, which covers both an
            // unmatched time and a NaN returned by the lookup.
            return double.IsNaN(this[index]);
        }

        /// <summary>
        /// gets the scaled no-value value
        /// </summary>
        public override double ScaledNoValueValue
        {
            get
            {
                return InnerNumericVector.ScaledNoValueValue;
            }
        }

        /// <summary>
        /// gets the unscaled no-value value
        /// </summary>
        public override double UnscaledNoValueValue
        {
            get
            {
                return InnerNumericVector.UnscaledNoValueValue;
            }
        }

        /// <summary>
        /// gets the bytes representing the no-value value
        /// </summary>
        public override byte[] GetBinaryNoValueValue()
        {
            return InnerNumericVector.GetBinaryNoValueValue();
        }

        /// <summary>
        /// gets the data format type
        /// </summary>
        public override DataType DataFormatType
        {
            get
            {
                return InnerNumericVector.DataFormatType;
            }
        }

        /// <summary>
        /// get unscaled value treating given XVector sections for IndirectIndexedNumericVector
        /// </summary>
        public override double GetUnscaledValue(int index)
        {
            // An unmatched point starts from the inner signal's own unscaled no-value, unlike the
            // scaled getters, which start from NaN.
            double result = InnerNumericVector.GetUnscaledNoValueValue();

            // get the relative time (in seconds) of the indexed value
            double relativeTimeOfIndexedValue = X.GetValueAsRelativeSeconds(index);

            // determine the inner time-index
            int innerIndex = relativeTimeChannel.IndexOf(relativeTimeOfIndexedValue, roundMode);

            if (innerIndex >= 0 && innerIndex < InnerNumericVector.Count)
            {
                result = GetUnscaledValueOfInnerNumericVector(index, innerIndex);
            }

            return result;
        }

        /// <summary>
        /// get scaled value
        /// </summary>
        public override double GetScaledValue(int index)
        {
            double result = double.NaN;

            // get the relative time (in seconds) of the indexed value
            double relativeTimeOfIndexedValue = X.GetValueAsRelativeSeconds(index);

            // determine the inner time-index
            int innerIndex = relativeTimeChannel.IndexOf(relativeTimeOfIndexedValue, roundMode);

            if (innerIndex >= 0 && innerIndex < InnerNumericVector.Count)
            {
                result = GetScaledValueOfInnerNumericVector(index, innerIndex);
            }

            return result;
        }

        /// <summary>
        /// get the unscaled value of the inner numeric vector
        /// </summary>
        /// <param name="index">the index of the XY vector to be retrieved</param>
        /// <param name="innerIndex">the index of the given inner NumericVector</param>
        protected virtual double GetUnscaledValueOfInnerNumericVector(int index, int innerIndex)
        {
            return InnerNumericVector.GetUnscaledValue(innerIndex);
        }

        /// <summary>
        /// get the scaled value of the inner numeric vector
        /// </summary>
        /// <param name="index">the index of the XY vector to be retrieved</param>
        /// <param name="innerIndex">the index of the given inner NumericVector</param>
        protected virtual double GetScaledValueOfInnerNumericVector(int index, int innerIndex)
        {
            return InnerNumericVector.GetScaledValue(innerIndex);
        }

        /// <summary>
        /// gets data-size in bytes
        /// </summary>
        public override int GetDataSize()
        {
            return InnerNumericVector.GetDataSize();
        }

        /// <summary>
        /// gets the binary element at the given position
        /// </summary>
        public override Byte[] GetBinaryElement(int index)
        {
            // An unmatched point yields an empty array, not the binary no-value bytes.
            Byte[] result = new Byte[0];

            // get the relative time (in seconds) of the indexed value
            double relativeTimeOfIndexedValue = X.GetValueAsRelativeSeconds(index);

            // determine the inner time-index
            int innerIndex = relativeTimeChannel.IndexOf(relativeTimeOfIndexedValue, roundMode);

            if (innerIndex >= 0 && innerIndex < InnerNumericVector.Count)
            {
                result = GetBinaryElementOfInnerNumericVector(index, innerIndex);
            }

            return result;
        }

        /// <summary>
        /// get the binary element at the given position of the inner numeric vector
        /// </summary>
        /// <param name="index">the index of the XY vector to be retrieved</param>
        /// <param name="innerIndex">the index of the given inner NumericVector</param>
        protected virtual byte[] GetBinaryElementOfInnerNumericVector(int index, int innerIndex)
        {
            return InnerNumericVector.GetBinaryElement(innerIndex);
        }

        /// <summary>
        /// do nothing
        /// </summary>
        public override void Clear()
        {
        }

        /// <summary>
        /// get/set special task
        /// </summary>
        public override SpecialTask SpecialTask
        {
            get
            {
                return InnerNumericVector.SpecialTask;
            }
            set
            {
                InnerNumericVector.SpecialTask = value;
            }
        }

        /// <summary>
        ///  get store rate info of the x-channel
        /// </summary>
        public override string StorageRateInfo
        {
            get
            {
                return X.StorageRateInfo;
            }
        }

        /// <summary>
        /// gets the count as string
        /// </summary>
        public override string CountString
        {
            get
            {
                // The invariant culture keeps the count free of culture-specific digit grouping.
                return Count.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// gets whether it is allowed to edit the values of the channel
        /// </summary>
        public override bool CanEditValues
        {
            get
            {
                return InnerNumericVector.CanEditValues;
            }
        }

        /// <summary>
        /// gets whether it is allowed to insert and delete values of the channel
        /// </summary>
        public override bool CanInsertDeleteValues
        {
            // Inserting and deleting are reported as not allowed, because the length is governed
            // by the x-axis.
            get { return false; }
        }

        /// <summary>
        /// inserts the given value at the given position
        /// </summary>
        /// <param name="index">the position where to insert the value</param>
        /// <param name="value">the value to be inserted</param>
        public override void InsertAt(int index, Object value)
        {
            InnerNumericVector.InsertAt(index, value);
        }

        /// <summary>
        /// removes the value at the given postion
        /// </summary>
        /// <param name="index">the position where to remove the value</param>
        public override void RemoveAt(int index)
        {
            InnerNumericVector.RemoveAt(index);
        }

        /// <summary>
        /// get value as object
        /// </summary>
        /// <param name="index">position of the value in the vector</param>
        public override object GetValueObject(int index)
        {
            // The object value is the boxed result of the indexer, so an unmatched point comes
            // back as boxed NaN.
            return this[index];
        }

        /// <summary>
        /// sets the value of an element as object at the given position in the vector
        /// </summary>
        public override void SetValueObject(int index, object value)
        {
            // get the relative time (in seconds) of the indexed value
            double relativeTimeOfIndexedValue = X.GetValueAsRelativeSeconds(index);

            // determine the inner time-index
            int innerIndex = relativeTimeChannel.IndexOf(relativeTimeOfIndexedValue, roundMode);

            if (innerIndex >= 0 && innerIndex < InnerNumericVector.Count)
            {
                InnerNumericVector.SetValueObject(innerIndex, value);
            }
        }

        /// <summary>
        /// get node-specific properties as output variable list
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            // This node provides no properties of its own for the output variable list.
            get { return null; }
        }

        /// <summary>
        /// returns an empty string, this channel has no calling hierarchy in script code
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            return string.Empty;
        }

        /// <summary>
        /// returns an empty string, this channel has no script code for commands
        /// </summary>
        /// <param name="command">command to transform to script code</param>
        /// <param name="parameter">parameters from command</param>
        /// <param name="hier">hierarchy of the command</param>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }
        #endregion Methods

        #endregion Provided Services
    }
}
