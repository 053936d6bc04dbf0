using System;

using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary>   Mal parameter enum int 32. </summary>
    ///-------------------------------------------------------------------------------------------------
    public class MalParameterEnumInt32 : MalParameterInt32
    {
        #region Properties

        public override MalParameterType ParameterType
        {
            get { return MalParameterType.ENUM_INT32; }
        }

        #endregion Properties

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

            // An already typed value skips parsing.
            if (value is Int32)
            {
                result = (Int32)value;
            }
            else if (value is string)
            {
                string caption = value as string;

                // Captions are matched first when a ValueList is present.
                if (null != ValueList)
                foreach (MalValue valueListValue in ValueList)
                {
                    if (caption == valueListValue.Caption)
                    {
                        return valueListValue.Value;
                    }
                }

                // If no caption matches, the string is parsed as a number; numbers outside Int32
                // get "not available".
                if (!Int32.TryParse(value.ToString(), out result))
                {
                    // check if value is within range for INT64 and give better specific error message
                    Int64 int64Value;

                    if (Int64.TryParse(value.ToString(), out int64Value))
                    {
                        // value is within INT64 range -- maybe there are special values
                        errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
                    }
                    else
                    {
                        // value is not within INT64 range --> invalid format OR uint64-value that is outside of INT64-range -- could also be a realtime-signal-expression!
                        errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
                    }

                    return null;
                }
            }
            else
            {
                if (!Int32.TryParse(value.ToString(), out result))
                {
                    // Only non-string, non-Int32 input reaches here, so the wrong type is traced.
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "GetCheckedValueInt32 of wrong type");
                    // check if value is within range for INT64 and give better specific error message
                    Int64 int64Value;

                    if (Int64.TryParse(value.ToString(), out int64Value))
                    {
                        // value is within INT64 range -- maybe there are special values
                        errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
                    }
                    else
                    {
                        // value is not within INT64 range --> invalid format OR uint64-value that is outside of INT64-range -- could also be a realtime-signal-expression!
                        errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
                    }

                    return null;
                }
            }


            object returnValue = null; // could be valid INT32 or a realtime-signal-expression

            // Only listed values are accepted for enums.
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

            // Without a value list this returns null without setting errorDescription.
            return returnValue;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>   Gets the display value from value. </summary>
        ///
        /// <param name="value">    The value.</param>
        ///
        /// <returns>   The display value from value. </returns>
        ///-------------------------------------------------------------------------------------------------

        public override string GetDisplayValue(object value)
        {
            if (ValueList == null)
            {
                return string.Empty;
            }
            foreach (MalValue valueListValue in ValueList)
            {
                // The comparison uses ToString, so a boxed value of any integer type with the same
                // digits matches.
                if (value.ToString() == valueListValue.Value.ToString())
                {
                    return valueListValue.Caption;
                }
            }
            return string.Empty;

        }
        ///-------------------------------------------------------------------------------------------------
        /// <summary>   Gets the display value from value. </summary>
        ///
        /// <param name="value">    The value.</param>
        ///
        /// <returns>   The display value from value. </returns>
        ///-------------------------------------------------------------------------------------------------

        public override string GetDisplayValue(MalValue value)
        {
            return value.Caption;
        }
        #endregion Get/Set
    }
}
