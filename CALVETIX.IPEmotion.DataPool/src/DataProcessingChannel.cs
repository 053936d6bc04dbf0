/*
 * Wraps one data object for a processing run, copying its descriptive metadata once in the
 * constructor and deriving its data type, whether it can be indirectly indexed, and a sample rate
 * taken from an implicit time vector. Changes to Selected are pushed into the owning
 * DataProcessing by adjusting its SelectedCount, so the parent's tally depends on every selection
 * change going through this property. OriginalCount and NewCount start equal, and callers may
 * later set NewCount. CountString and EstimatedBinarySize read NewCount, and SampleRateString
 * combines the object kind, the time vector and the computed rate into one display text.
 */
using System;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using DataType = CALVETIX.Shared.Types.DataType;

namespace CALVETIX.IPEmotion.DataPool
{
    public class DataProcessingChannel
    {
        /////////////////////////////////////////////////////////////
        #region Fields..

        protected DataProcessing parent;

        #endregion


        /////////////////////////////////////////////////////////////
        #region Properties..

        public DataObject DataObject { get; private set; }
        public NumericVector TimeVector { get; private set; }
        public string Name { get; private set; }
        public string GroupName { get; private set; }
        public string Comment { get; private set; }
        public double SampleRate { get; private set; }
        public string Unit { get; private set; }
        public string Reference { get; private set; }
        public string UserDefinedKeyValue1 { get; private set; }
        public string UserDefinedKeyValue2 { get; private set; }
        public string UserDefinedKeyValue3 { get; private set; }
        public DataType DataType { get; private set; }
        public string SpecialTask
        {
            // Nothing maps to the resource default text, and every other task maps to its own task
            // name.
            get { return specialTask == CALVETIX.Shared.Types.SpecialTask.Nothing ? Resources.DEFAULT : CALVETIX.Shared.Types.SpecialTaskExtension.GetTaskName(specialTask); }
        }
        private readonly CALVETIX.Shared.Types.SpecialTask specialTask;
        public int OriginalCount { get; set; }
        public int NewCount { get; set; }
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                // Returning on an unchanged value keeps the parent's SelectedCount tied to real
                // transitions, so setting true twice does not count the channel twice.
                if (value == Selected)
                {
                    return;
                }

                selected = value;

                if (selected)
                {
                    parent.SelectedCount = parent.SelectedCount + 1; // not "++"!
                }
                else
                {
                    parent.SelectedCount = parent.SelectedCount - 1; // not "--"!
                }
            }
        }
        private bool selected;

        public double EstimatedBinarySize
        {
            get
            {
                // The size is NewCount times the byte length of the first element's binary form;
                // for example, 1000 values of 8 bytes give 8000. Objects that are not vectors give
                // 0.
                return (DataObject is IVector) ? NewCount * (DataObject as IVector).GetBinaryElement(0).Length : 0;
            }
        }

        public bool CanBeIndirectIndexed { get; private set; }

        #endregion


        /////////////////////////////////////////////////////////////
        #region Constructor and CTor..

        internal DataProcessingChannel(DataProcessing parent, DataObject dataObject, NumericVector timeVector, int count)
        {
            this.parent = parent;

            // data object
            DataObject = dataObject;

            // set members
            Name = dataObject.Name;
            specialTask = dataObject.SpecialTask;
            GroupName = dataObject.DataGroup.Name;
            Comment = dataObject.Comment;
            Unit = dataObject.Unit;
            Reference = dataObject.Reference;
            UserDefinedKeyValue1 = dataObject.UserDefinedKeyValue1;
            UserDefinedKeyValue2 = dataObject.UserDefinedKeyValue2;
            UserDefinedKeyValue3 = dataObject.UserDefinedKeyValue3;
            // NaN is a placeholder that the last step of the constructor overwrites.
            SampleRate = double.NaN;
            // Both counts start from the supplied count; a count of -1 is shown as not available
            // by CountString.
            OriginalCount = NewCount = count;
            TimeVector = timeVector;

            // get data type
            if (dataObject is IVector)
            {
                // Objects that are not vectors keep the default DataType.
                DataType = (dataObject as IVector).DataFormatType;
            }

            // can be indirect indexed ?
            if (this.TimeVector != null)
            {
                if (dataObject is INumericVector)
                {
                    CanBeIndirectIndexed = true;
                }
                else if (dataObject is IBlockSignal && DataType.IsPicture())
                {
                    CanBeIndirectIndexed = true;
                }
            }

            // get sample rate
            SampleRate = CalculateSampleRateOfCyclicTimeVector(TimeVector);
        }

        #endregion


        /////////////////////////////////////////////////////////////
        #region Methods..

        public string SampleRateString
        {
            get
            {
                // The order of the checks sets the priority: single values, then a missing time
                // vector, then channels that cannot be indexed, then event-controlled time, and
                // only then a numeric rate.
                if (DataObject is ISingleValue)
                {
                    return Resources.SINGLE_VALUE;
                }
                if (TimeVector == null)
                {
                    return Resources.FULL_RANGE_ONLY;
                }
                if (!CanBeIndirectIndexed)
                {
                    return Resources.TIME_RANGE_ONLY;
                }
                if (!(TimeVector.IsImplicit))
                {
                    return Resources.EVENT_CONTROLLED;
                }

                if (double.IsNaN(SampleRate))
                {
                    return string.Empty;
                }
                ValueWithUnit hertz = new ValueWithUnit(SampleRate, PhysicalDimensionTypes.Frequency);
                return hertz.ToString();
            }
        }


        public string CountString
        {
            get
            {
                // -1 marks an unknown original count.
                if (OriginalCount == -1)
                    return Resources.NOT_AVAILABLE;

                if (OriginalCount == NewCount)
                    return OriginalCount.ToString();

                // A changed count is shown as both values, for example "1000 -> 250".
                return string.Format("{0} -> {1}", OriginalCount, NewCount);
            }
        }


        private static double CalculateSampleRateOfCyclicTimeVector(NumericVector timeVector)
        {
            if (timeVector == null)
            {
                return double.NaN;
            }

            // show float or int?
            if (timeVector.IsImplicit)
            {
                // The rate is ticks per second divided by the ticks of the implicit step; for
                // example, a 10 ms step is 100000 ticks, and 10000000 / 100000 gives 100 Hz.
                double sampleRate = TimeSpan.TicksPerSecond / (double)timeVector.GetValueAsTimeSpan(timeVector.ImplicitDeltaValue).Ticks;
                if (sampleRate >= 1)
                {
                    // Rates of 1 Hz or more are truncated to whole hertz, so 33.3 Hz becomes 33.
                    return (int)sampleRate;
                }

                // Rates below 1 Hz keep four significant decimals past their leading zeros; for
                // example, a 3 s step gives 0.3333…, log10(3) rounds up to 1, plus 4 gives 5
                // places, and the result is 0.33333.
                int numberOfDecimalPlaces = (int)(Math.Ceiling(Math.Log10(1 / sampleRate)) + 4);
                if (numberOfDecimalPlaces < 0)
                {
                    numberOfDecimalPlaces = 0;
                }
                return Math.Round(sampleRate, numberOfDecimalPlaces);
            }

            // Explicit, event-based time vectors have no single rate.
            return double.NaN;
        }
        #endregion
    }
}
