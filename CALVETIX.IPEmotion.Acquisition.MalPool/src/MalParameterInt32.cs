using System;

using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary>   Mal parameter int 32. </summary>
    ///-------------------------------------------------------------------------------------------------
    public class MalParameterInt32 : MalParameter
    {
        #region Constants

        public const string PARAMETER_MIN_VALUE = "minValue";
        public const string PARAMETER_MAX_VALUE = "maxValue";

        #endregion Constants

        #region Properties

        public override MalParameterType ParameterType
        {
            get { return MalParameterType.INT32; }
        }

        public override object InitValue
        {
            get
            {
                // If no init value is stored, the minimum is used.
                return GetValue(PARAMETER_INIT_VALUE, MinValue);
            }

            set
            {
                Int32 init;

                // Values that do not parse as Int32 are ignored silently.
                if (Int32.TryParse(value.ToString(), out init))
                {
                    ChangeValue(PARAMETER_INIT_VALUE, init);
                }
            }
        }

        #endregion Properties

        #region Methods

        ///-------------------------------------------------------------------------------------------------
        /// <summary>   Harmonize this object. </summary>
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

            // The cast assumes base.Harmonize already rejected members of another type.
            MalParameterInt32 parameter = (MalParameterInt32)malMember;

            //if this parameter has no value list, shrink the range
            if (parameter.ValueList == null)
            {
                // Both sides are plain ranges, so this parameter is clamped to the
                // intersection. Example: incoming -1000..5000 and this 0..10000 give 0..5000.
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

                    // An empty intersection means no common range, so the member is not supported.
                    return this.MinValue <= this.MaxValue;
                }
                else
                {
                    //remove all entries from our value list that are outside the parameter's value range
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        Int32 tmp = (Int32)(ValueList.ChildList[i] as MalValue).Value;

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
                    // This side had only a range, so a new list is created holding the incoming
                    // values within it; the same MalValue objects are shared.
                    childList.Add(new MalValueList());

                    foreach (MalValue value in parameter.ValueList)
                    {
                        Int32 tmp = (Int32)value.Value;

                        if (tmp >= this.MinValue && tmp <= this.MaxValue)
                        {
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

            // An empty list after filtering means no value is supported by every device.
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
            Int32 result;
            Int64 int64Value;

            // Numbers beyond Int32 that still fit Int64 get a range or "not available" message;
            // anything else gets an invalid-format message.
            if (!Int32.TryParse(value.ToString(), out result))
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

            object returnValue = null; // could be valid INT32 or a realtime-signal-expression

            // With a value list, only listed values are accepted, and the bounds are ignored.
            if (null != ValueList)
            {
                foreach (MalValue valueListValue in ValueList)
                {
                    if (result == (Int32)valueListValue.Value)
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
            return returnValue;
        }

        #endregion

        #region Properties - Get/Set

        public Int32 MinValue
        {
            // An unset bound defaults to the full Int32 range.
            get { return (Int32)GetValue(PARAMETER_MIN_VALUE, Int32.MinValue); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        public Int32 MaxValue
        {
            get { return GetValue(PARAMETER_MAX_VALUE, Int32.MaxValue); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }

        #endregion Properties - Get/Set
    }
}
