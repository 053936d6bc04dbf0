using System;

using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary>   Mal parameter enum int 16. </summary>
    ///-------------------------------------------------------------------------------------------------
    public class MalParameterEnumInt16 : MalParameterInt16
    {
        #region Properties

        public override MalParameterType ParameterType
        {
            get { return MalParameterType.ENUM_INT16; }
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
            Int16 result;

            // An already typed value skips parsing and goes straight to the value-list check.
            if (value is Int16)
            {
                result = (Int16)value;
            }
            else if (value is string)
            {
                string caption = value as string;

                // A string is first matched against captions, so a caption returns the stored
                // value directly. This loop runs only when a ValueList exists.
                if (ValueList != null)
                foreach (MalValue valueListValue in ValueList)
                {
                    if (caption == valueListValue.Caption)
                    {
                        // Caption matching is exact and case-sensitive, and the first match wins
                        // if captions repeat.
                        return valueListValue.Value;
                    }
                }

                // If no caption matches, the string is parsed as a number. Numbers outside Int16
                // get "not available" rather than a range, because enums have no range message.
                if (!Int16.TryParse(value.ToString(), out result))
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
                if (!Int16.TryParse(value.ToString(), out result))
                {
                    // Only non-string, non-Int16 input reaches here, so the wrong type is traced
                    // before the error is set.
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "GetCheckedValueInt16 of wrong type");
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


            object returnValue = null; // could be valid INT16 or a realtime-signal-expression

            // Only listed values are accepted; MinValue/MaxValue are not used for enums.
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

            // Without a value list this returns null without setting errorDescription, so every
            // value is rejected silently.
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
            // An empty string means no caption is known, both without a list and for unlisted
            // values.
            if (ValueList == null)
            {
                return string.Empty;
            }
            foreach (MalValue valueListValue in ValueList)
            {
                // The comparison uses ToString, so a boxed value of another integer type with the
                // same digits still matches. Example: Int32 5 matches Int16 5.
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
