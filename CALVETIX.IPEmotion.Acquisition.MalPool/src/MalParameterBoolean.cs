using System;

using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{

    /// <summary>
    /// Yes/no parameter. When no init value is stored, InitValue is true.
    /// </summary>
    public class MalParameterBoolean : MalParameter
    {
        #region Constants

        const bool defaultValueDefault = true;

        #endregion

        #region MalMember Implementation

        /// <summary>
        /// Gets MalParameterType indicating what kind of parameter this is.
        /// </summary>
        public override MalParameterType ParameterType
        {
            get { return MalParameterType.BOOLEAN; }
        }

        #endregion

        #region MalParameter Implementation

        /// <summary>
        /// Gets or sets initial value of the parameter
        /// </summary>
        public override object InitValue
        {
            get { return GetValue(PARAMETER_INIT_VALUE, defaultValueDefault); }
            set 
            {
                bool result;
                // Text that does not parse, for example "yes" or "1", is silently ignored, and the
                // previous value is kept.
                if (Boolean.TryParse(value.ToString(), out result))
                    ChangeValue(PARAMETER_INIT_VALUE, result); 
            }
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
            bool validatedValue;
            // Boolean.TryParse accepts only "True" or "False", in any letter case and with
            // surrounding white space allowed.
            if (!Boolean.TryParse(value.ToString(), out validatedValue))
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }

            // all tests done
            return validatedValue;
        }

        /// <summary>
        /// Returns string representation for given value of this parameter. If the given value is
        /// not OK to represent this parameter, the function returns null.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string GetDisplayValue(object value)
        {
            if (value is bool)
            {
                bool boolValue = (bool)value;
                return ConvertTool.ConvertBooleanToString(boolValue);
            }
            else
                return base.GetDisplayValue(value);
        }

        #endregion

        #endregion

    }
}
