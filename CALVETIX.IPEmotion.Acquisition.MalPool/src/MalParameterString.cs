using System;

using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{

    /// <summary>
    /// Text parameter, limited to between MinChar and MaxChar characters (default 0 to 256).
    /// </summary>
    public class MalParameterString : MalParameter
    {
        #region Constants

        public const string PARAMETER_MIN_CHAR          = "minChar";
        public const string PARAMETER_MAX_CHAR          = "maxChar";
        public const int    MAX_STRING_LENGTH           = 256;

        #endregion

        #region MalMember Implementation

        /// <summary>
        /// Gets MalParameterType indicating what kind of parameter this is.
        /// </summary>
        public override MalParameterType ParameterType
        {
            get { return MalParameterType.STRING; }
        }

        #endregion

        #region MalParameter Implementation

        /// <summary>
        /// Gets or sets initial value of the parameter
        /// </summary>
        public override object InitValue
        {
            get { return GetValue(PARAMETER_INIT_VALUE, string.Empty); }
            // The value is stored as its ToString form, so a null value throws here.
            set { ChangeValue(PARAMETER_INIT_VALUE, value.ToString()); }
        }

        #endregion

        #region public methods

        #region MalParameter Implementation

        /// <summary>
        /// Harmonize this parameter with another parameter node which is supposed to match this one.
        /// Returns true if the harmonization was successful.
        /// </summary>
        /// <param name="malMember"></param>
        /// <param name="malNode"></param>
        /// <returns></returns>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            if (!base.Harmonize(malMember, malNode))
                return false;

            MalParameterString parameterString = (MalParameterString)malMember;
            // Shrinks the other member's MaxChar to this one's when it is larger, for example 300
            // becomes 256. Harmonization fails when the result is 0 or less.
            if (parameterString.MaxChar > this.MaxChar)
                parameterString.MaxChar = this.MaxChar;

            return (parameterString.MaxChar > 0);
        }

        /// <summary>
        /// Validates given object to be a valid value for this parameter.
        /// If the given value is not valid this function returns null, otherwise it returns the
        /// adapted value.
        /// </summary>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            // Any object is accepted through ToString; a null value throws NullReferenceException.
            string validatedValue = value.ToString();
            if (validatedValue.Length < MinChar)
            {
                errorDescription = String.Format(Resources.VALUE_TOO_LESS_CHARACTERS, validatedValue.Length, MinChar);
                return null;
            }
            if (validatedValue.Length > MaxChar)
            {
                errorDescription = String.Format(Resources.VALUE_TOO_MANY_CHARACTERS, validatedValue.Length, MaxChar);
                return null;
            }

            // all tests done
            return validatedValue;
        }

        #endregion

        #endregion

        #region internal extensions

        /// <summary>
        /// Gets or sets minimum character length of this parameter.
        /// This size is used in the MAL-generated validation function for this parameter.
        /// </summary>
        public int MinChar
        {
            get { return GetValue(PARAMETER_MIN_CHAR, 0); }
            set { ChangeValue(PARAMETER_MIN_CHAR, value); }
        }

        /// <summary>
        /// Gets or sets maximum character length of this parameter.
        /// This size is used in the MAL-generated validation function for this parameter.
        /// </summary>
        public int MaxChar
        {
            get { return GetValue(PARAMETER_MAX_CHAR, MAX_STRING_LENGTH); }
            set { ChangeValue(PARAMETER_MAX_CHAR, value); }
        }

        #endregion
    }
}
