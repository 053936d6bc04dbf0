using System;

using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Unsigned 8-bit enumeration. It accepts a byte, a caption, or numeric text found in
    /// ValueList.
    /// </summary>
    public class MalParameterEnumUInt8 : MalParameterUInt8
    {
        #region MalMember Implementation

        /// <summary>
        /// Gets MalParameterType indicating what kind of parameter this is.
        /// </summary>
        public override MalParameterType ParameterType
        {
            get { return MalParameterType.ENUM_UINT8; }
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
            byte validatedValue;
            if (value is byte)
            {
                validatedValue = (byte)value;
            }
            else if (value is string)
            {
                string stringValue = value as string;
                if (this.ValueList != null)
                foreach (MalValue nextValue in this.ValueList)
                {
                    // A caption match returns the stored Value without a further check.
                    if (stringValue == nextValue.Caption)
                        // all tests done
                        return nextValue.Value;
                }

                if(!byte.TryParse(value.ToString(), out validatedValue))
                {
                    // no valid byte as input
                    ulong validatedULong;
                    if (ulong.TryParse(value.ToString(), out validatedULong))
                    {
                        // not a byte, but a digit, so it's probably out of range
                        errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                    }
                    else
                    {
                        // not a byte, not even a digit, so it's invalid
                        errorDescription = Resources.VALUE_INVALID_FORMAT;
                    }
                    return null;
                }
            }
            else if (!byte.TryParse(value.ToString(), out validatedValue))
            {
                // A type other than byte or string that does not parse as a byte is traced; one
                // that parses, such as a boxed int 3, is accepted silently.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "CONFIGURATION", "GetCheckedValueUInt8 of wrong type");
                ulong validatedULong;
                if (ulong.TryParse(value.ToString(), out validatedULong))
                {
                    // not a byte, but a digit, so it's probably out of range
                    errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                }
                else
                {
                    // not a byte, not even a digit, so it's invalid
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                }
                return null;
            }

            if (this.ValueList != null)
            {
                // here we have to ensure that the actual byte is included in the value range
                foreach (MalValue nextValue in this.ValueList)
                {
                    if (validatedValue == (byte)nextValue.Value)
                        // all tests done
                        return validatedValue;
                }

                errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }
            // Without a value list, every value is rejected and errorDescription stays unchanged.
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
            // Unmatched values and a missing list both yield an empty string.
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
