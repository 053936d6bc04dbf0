using System;

using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Signed 8-bit parameter, restricted either by a MinValue/MaxValue range or, when present, by
    /// a ValueList of allowed values.
    /// </summary>
    public class MalParameterInt8 : MalParameter
    {
        #region Constants

        public const string PARAMETER_MIN_VALUE         = "minValue";
        public const string PARAMETER_MAX_VALUE         = "maxValue";

        #endregion

        #region MalMember Implementation

        /// <summary>
        /// Gets MalParameterType indicating what kind of parameter this is.
        /// </summary>
        public override MalParameterType ParameterType
        {
            get { return MalParameterType.INT8; }
        }

        #endregion

        #region MalParameter Implementation

        /// <summary>
        /// Gets or sets initial value of the parameter
        /// </summary>
        public override object InitValue
        {
            // The stored value is unboxed as sbyte; if nothing is stored, MinValue is the default,
            // which is -128 unless a minimum is set.
            get { return (sbyte)GetValue(PARAMETER_INIT_VALUE, MinValue); }
            set 
            {
                sbyte result;
                // Text that does not parse or is outside -128..127 is silently ignored.
                if(sbyte.TryParse(value.ToString(), out result))
                    ChangeValue(PARAMETER_INIT_VALUE, result); 
            }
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

            MalParameterInt8 parameterInt8 = (MalParameterInt8)malMember;

            // Four cases. Neither side has a list: the other member's range is clipped to this
            // one. Only this side has a list: entries outside the other member's range are
            // dropped. Only the other side has a list: entries within this range are copied. Both
            // have lists: entries the other list lacks are dropped. Iteration runs backwards so
            // RemoveAt does not skip entries.
            if (parameterInt8.ValueList == null)
            {
                if (this.ValueList == null)
                {
                    // here we have no value range, so normalize range to min between plugin and configuration
                    if (this.MinValue < parameterInt8.MinValue)
                        this.MinValue = parameterInt8.MinValue;
                    if (this.MaxValue > parameterInt8.MaxValue)
                        this.MaxValue = parameterInt8.MaxValue;
                    // Fails when the clipped range is empty, for example other 10..20 against this
                    // 30..40 gives 30..20.
                    return (this.MinValue <= this.MaxValue);
                }
                // first erase all elements from configuration list which are unknown by current plugin version
                for (int i = this.ValueList.ChildList.Count - 1; i >= 0; i--)
                {
                    sbyte value = (sbyte)((MalValue)this.ValueList.ChildList[i]).Value;
                    if (value < parameterInt8.MinValue || value > parameterInt8.MaxValue)
                        this.ValueList.ChildList.RemoveAt(i);
                }
            }
            else
            {
                if (this.ValueList == null)
                {
                    // no value list for this parameter, so take all super values in range
                    MalValueList valueList = new MalValueList();
                    // The new list is added to childList first and filled afterwards; ValueList is
                    // expected to return this child from here on.
                    this.childList.Add(valueList);
                    foreach (MalValue superValue in parameterInt8.ValueList)
                    {
                        sbyte value = (sbyte)superValue.Value;
                        if (value >= this.MinValue && value <= this.MaxValue)
                            valueList.AddChild(superValue);
                    }
                }
                else
                {
                    // first erase all elements from configuration list which are unknown by current plugin version
                    for (int i = this.ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        if (parameterInt8.ValueList.FindValue((MalValue)this.ValueList.ChildList[i]) == null)
                            this.ValueList.ChildList.RemoveAt(i);
                    }
                }
            }

            // When a list is involved, harmonization succeeds only if at least one allowed value
            // remains.
            return (this.ValueList.ChildList.Count > 0);
        }

        /// <summary>
        /// Validates given object to be a valid value for this parameter.
        /// If the given value is not valid this function returns null, otherwise it returns the
        /// adapted value.
        /// </summary>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            sbyte validatedValue;
            if (!sbyte.TryParse(value.ToString(), out validatedValue))
            {
                // no valid sbyte as input
                long validatedLong;
                // "300" parses as a long but not as an sbyte, so it is reported as out of range or
                // not available; "abc" is reported as an invalid format.
                if (long.TryParse(value.ToString(), out validatedLong))
                {
                    // not a sbyte, but a digit, so it's probably out of range
                    if (this.ValueList != null)
                        // this is probably an enum parameter, so we have to deliver the right text here
                        errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                    else
                        errorDescription = String.Format(Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue);
                }
                else
                {
                    // not a sbyte, not even a digit, so it's invalid
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                }
                return null;
            }
            // When a value list exists, it replaces the Min/Max check entirely.
            if (this.ValueList != null)
            {
                // here we have to ensure that the actual sbyte is included in the value range
                foreach (MalValue  nextValue in this.ValueList)
	            {
                    if (validatedValue == (sbyte)nextValue.Value)
                        // all tests done
                        return validatedValue;
	            }

                errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            // here we have to ensure that the actual sbyte is included in the value range
            if (validatedValue < this.MinValue || validatedValue > this.MaxValue)
            {
                errorDescription = String.Format(Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue);
                return null;
            }

            // all tests done
            return validatedValue;
        }

        #endregion

        #endregion

        #region internal extensions

        /// <summary>
        /// Gets or sets minimum value of this parameter.
        /// This value is used in the MAL-generated validation function for this parameter.
        /// </summary>
        public sbyte MinValue
        {
            get { return GetValue(PARAMETER_MIN_VALUE, sbyte.MinValue); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        /// <summary>
        /// Gets maximum value of this parameter.
        /// This value is used in the MAL-generated validation function for this parameter.
        /// </summary>
        public sbyte MaxValue
        {
            get { return GetValue(PARAMETER_MAX_VALUE, sbyte.MaxValue); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }

        #endregion
    }
}
