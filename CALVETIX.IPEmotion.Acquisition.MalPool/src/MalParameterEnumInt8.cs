using System;

using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Signed 8-bit enumeration. Input may be an sbyte, a caption, or numeric text; only values
    /// present in ValueList are accepted.
    /// </summary>
    public class MalParameterEnumInt8 : MalParameterInt8
    {
        #region MalMember Implementation

        /// <summary>
        /// Gets MalParameterType indicating what kind of parameter this is.
        /// </summary>
        public override MalParameterType ParameterType
        {
            get { return MalParameterType.ENUM_INT8; }
        }

        #endregion

        #region public methods

        #region MalParameter Implementation

        /// <summary>
        /// Validates given object to be a valid value for this parameter.
        /// If the given value is not valid this function returns null, otherwise it returns the
        /// adapted value.
        /// </summary>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            sbyte validatedValue;
            // An sbyte input skips parsing but must still appear in ValueList below.
            if (value is sbyte)
            {
                validatedValue = (sbyte)value;
            }
            else if (value is string)
            {
                string stringValue = value as string;
                if (this.ValueList != null)
                foreach (MalValue nextValue in this.ValueList)
                {
                    // A caption match returns the stored Value directly, without the membership
                    // check below.
                    if (stringValue == nextValue.Caption)
                        // all tests done
                        return nextValue.Value;
                }

                if (!sbyte.TryParse(value.ToString(), out validatedValue))
                {
                    // no valid sbyte as input
                    long validatedLong;
                    if (long.TryParse(value.ToString(), out validatedLong))
                    {
                        // not a sbyte, but a digit, so it's probably out of range
                        errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                    }
                    else
                    {
                        // not a sbyte, not even a digit, so it's invalid
                        errorDescription = Resources.VALUE_INVALID_FORMAT;
                    }
                    return null;
                }
            }
            else if (!sbyte.TryParse(value.ToString(), out validatedValue))
            {
                // A type other than sbyte or string that does not parse as an sbyte is traced as
                // an error; one that does parse, such as a boxed int 3, is accepted silently.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "CONFIGURATION", "GetCheckedValueInt8 of wrong type");
                long validatedLong;
                if (long.TryParse(value.ToString(), out validatedLong))
                {
                    // not a sbyte, but a digit, so it's probably out of range
                    errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                }
                else
                {
                    // not a sbyte, not even a digit, so it's invalid
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                }
                return null;
            }

            if (this.ValueList != null)
            {
                // here we have to ensure that the actual sbyte is included in the value range
                foreach (MalValue nextValue in this.ValueList)
                {
                    if (validatedValue == (sbyte)nextValue.Value)
                        // all tests done
                        return validatedValue;
                }

                errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }
            // Without a value list, every value is rejected, and errorDescription is left
            // unchanged.
            return null;
        }

        /// <summary>
        /// Returns string representation for given value of this parameter. If the given value is
        /// not OK to represent this parameter, the function returns null.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string GetDisplayValue(object value)
        {
            // Returns an empty string, not null, both when there is no list and when no value
            // matches.
            if (this.ValueList == null)
                return string.Empty;

            foreach (MalValue nextValue in this.ValueList)
            {
                // there is string, so as this is an enum, we try to find it in our valuelist to return the caption
                if (value.ToString() == nextValue.Value.ToString())
                    return nextValue.Caption;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns string representation for given value of this parameter. If the given value is
        /// not OK to represent this parameter, the function returns null.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string GetDisplayValue(MalValue value)
        {
            return value.Caption;
        }
        #endregion

        #endregion
    }
}
