using System;

using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary>   Mal parameter u int 64. </summary>
    ///-------------------------------------------------------------------------------------------------
    public class MalParameterUInt64 : MalParameter
    {
        #region Constants

        public const string PARAMETER_MIN_VALUE = "minValue";
        public const string PARAMETER_MAX_VALUE = "maxValue";

        #endregion Constants

        #region Properties

        public override MalParameterType ParameterType
        {
            get { return MalParameterType.UINT64; }
        }

        public override object InitValue
        {
            get
            {
                return GetValue(PARAMETER_INIT_VALUE, MinValue);
            }
            set
            {
                UInt64 init;

                // Values that do not parse as UInt64 are ignored silently.
                if (UInt64.TryParse(value.ToString(), out init))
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
            MalParameterUInt64 parameter = (MalParameterUInt64)malMember;

            //if this parameter has no value list, shrink the range
            if (parameter.ValueList == null)
            {
                // Both sides are plain ranges, so this parameter is clamped to the
                // intersection of the two ranges.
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
                        UInt64 tmp = (UInt64)(ValueList.ChildList[i] as MalValue).Value;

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
                        UInt64 tmp = (UInt64)value.Value;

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
            UInt64 result;

            // There is no wider type to fall back to, so every parse failure, including negatives
            // and overflow, reports an invalid format.
            if (!UInt64.TryParse(value.ToString(), out result))
            {
                errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;

                return null;
            }

            object returnValue = null; // could be valid UINT64 or a realtime-signal-expression

            // With a value list, only listed values are accepted, and the bounds are ignored.
            if (null != ValueList)
            {
                foreach (MalValue valueListValue in ValueList)
                {
                    if (result == (UInt64)valueListValue.Value)
                    {
                        returnValue = result;

                        return returnValue;
                    }
                }

                errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
                return null;
            }
            else
            if (!(result < MinValue || result > MaxValue))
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

        public UInt64 MinValue
        {
            // An unset bound defaults to the full UInt64 range.
            get { return (UInt64)GetValue(PARAMETER_MIN_VALUE, (UInt64)0); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        public UInt64 MaxValue
        {
            get { return GetValue(PARAMETER_MAX_VALUE, UInt64.MaxValue); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }

        #endregion Properties - Get/Set
    }
}
