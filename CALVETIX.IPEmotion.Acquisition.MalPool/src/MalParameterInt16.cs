using System;

using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary>A mal parameter int 16.</summary>
    ///-------------------------------------------------------------------------------------------------
    public class MalParameterInt16 : MalParameter
    {
        #region Constants

        public const string PARAMETER_MIN_VALUE = "minValue";
        public const string PARAMETER_MAX_VALUE = "maxValue";

        #endregion Constants

        #region Properties

        public override MalParameterType ParameterType
        {
            get { return MalParameterType.INT16; }
        }

        public override object InitValue
        {
            get
            {
                // If no init value is stored, the minimum is used, so the default is always inside
                // the range.
                return GetValue(PARAMETER_INIT_VALUE, MinValue);
            }

            set
            {
                Int16 init;

                // Values that do not parse as Int16 are ignored silently, and the previous init
                // value remains.
                if (Int16.TryParse(value.ToString(), out init))
                {
                    ChangeValue(PARAMETER_INIT_VALUE, init);
                }
            }
        }

        #endregion Properties

        #region Methods

        ///-------------------------------------------------------------------------------------------------
        /// <summary>Harmonize this object.</summary>
        ///
        /// <param name="malMember">    The malMember to act on.</param>
        /// <param name="malNode">  The mal node.</param>
        ///
        /// <returns>   true if a member is supported and should be added, false if not. </returns>
        ///-------------------------------------------------------------------------------------------------
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            // The base class decides first whether the two members can be merged at all; only then
            // is the incoming member cast to this type.
            if (!base.Harmonize(malMember, malNode))
            {
                return false;
            }

            // The cast assumes base.Harmonize already rejected members of another type; a
            // different type here would throw.
            MalParameterInt16 parameter = (MalParameterInt16)malMember;

            //if this parameter has no value list, shrink the range
            if (parameter.ValueList == null)
            {
                // Both sides are plain ranges, so this parameter is clamped to the
                // intersection of the two ranges. Example: incoming -100..500 and this -50..1000
                // give -50..500.
                if (ValueList == null)
                {
                    if (this.MinValue < parameter.MinValue)
                    {
                        this.MinValue = parameter.MinValue;
                    }

                    if (this.MaxValue > parameter.MaxValue)
                    {
                        this.MaxValue = parameter.MaxValue;
                    }

                    // An empty intersection (for example 10..20 against 30..40 gives 30..20) means
                    // no common range, so the member is not supported.
                    return this.MinValue <= this.MaxValue;
                }
                else
                {
                    //remove all entries from our value list that are outside the parameter's value range
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        // Value lists of this type are expected to hold Int16 values; the unboxing
                        // cast throws on any other boxed type.
                        Int16 tmp = (Int16)(ValueList.ChildList[i] as MalValue).Value;

                        if (tmp < parameter.MinValue || tmp > parameter.MaxValue)
                        {
                            ValueList.ChildList.RemoveAt(i);
                        }
                    }
                }
            }
            //if this parameter has a value list, shrink it down to the first parameter's range.
            else
            {
                if (ValueList == null)
                {
                    // This side had only a range, so a new value list is created and filled with
                    // those incoming values that fall inside this range.
                    childList.Add(new MalValueList());

                    foreach (MalValue value in parameter.ValueList)
                    {
                        Int16 tmp = (Int16)value.Value;

                        if (tmp >= this.MinValue && tmp <= this.MaxValue)
                        {
                            // The incoming MalValue objects themselves are added, not copies, so
                            // both lists share them.
                            ValueList.AddChild(value);
                        }
                    }
                }
                else
                {
                    // Both sides have value lists: only entries found in both are kept.
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        if (parameter.ValueList.FindValue(ValueList.ChildList[i] as MalValue) == null)
                        {
                            ValueList.ChildList.RemoveAt(i);
                        }
                    }
                }
            }

            // An empty list after filtering means no value is supported by every device. This line
            // is reached only when a value list exists on this side.
            return ValueList.ChildList.Count > 0;
        }
        #endregion Methods

        #region Get/Set

        ///-------------------------------------------------------------------------------------------------
        /// <summary>   Get a checked value that is up to writing the measurement file
        ///             format. </summary>
        ///
        /// <param name="value">            The value.</param>
        /// <param name="errorDescription"> [in,out] The error description.</param>
        ///
        /// <returns>   The checked value. </returns>
        ///-------------------------------------------------------------------------------------------------
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            Int16 result;
            Int64 int64Value;

            // Text that does not parse as Int16 gets one of two messages. If it still parses as
            // Int64, it is a number outside the type, so it reports either "not available" or the
            // range. Otherwise the format itself is invalid.
            if (!Int16.TryParse(value.ToString(), out result))
            {
                // check if value is within range for INT64 and give better specific error message
                if (Int64.TryParse(value.ToString(), out int64Value))
                {
                    // value is within INT64 range -- maybe there are special values
                    if (ValueList != null)
                    { // special values available, don't show range
                        errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
                    }
                    else
                    { // no special value available
                        errorDescription = String.Format(Properties.Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
                    }
                }
                else
                {// value is not within INT64 range --> invalid format OR uint64-value that is outside of INT64-range -- could also be a realtime-signal-expression!
                    errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
                }

                return null;
            }

            object returnValue = null; // could be valid INT16 or a realtime-signal-expression

            // With a value list, only listed values are accepted, and MinValue/MaxValue are not
            // consulted.
            if (null != ValueList)
            {
                foreach (MalValue valueListValue in ValueList)
                {
                    if (result == (Int16)valueListValue.Value)
                    {
                        returnValue = result;

                        return returnValue;
                    }
                }
                errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
                return null;
            }
            else if (!(result < MinValue || result > MaxValue))
            {
                returnValue = result;
            }
            else
            {
                errorDescription = String.Format(Properties.Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
            }
            // Stays null on a range failure, and errorDescription is then set.
            return returnValue;
        }

        #endregion

        #region Properties - Get/Set

        public Int16 MinValue
        {
            // An unset bound defaults to the full Int16 range, so a fresh parameter accepts every
            // Int16.
            get { return (Int16)GetValue(PARAMETER_MIN_VALUE, Int16.MinValue); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        public Int16 MaxValue
        {
            get { return GetValue(PARAMETER_MAX_VALUE, Int16.MaxValue); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }

        #endregion Properties - Get/Set
    }
}
