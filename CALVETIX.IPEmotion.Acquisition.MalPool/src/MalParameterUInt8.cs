using System;

using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Unsigned 8-bit parameter with the same range or value-list rules as MalParameterInt8.
    /// </summary>
    public class MalParameterUInt8 : MalParameter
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
            get { return MalParameterType.UINT8; }
        }

        #endregion

        #region MalParameter Implementation

        /// <summary>
        /// Gets or sets initial value of the parameter
        /// </summary>
        public override object InitValue
        {
            // The default is MinValue, which is 0 unless a minimum is set.
            get { return GetValue(PARAMETER_INIT_VALUE, MinValue); }
            set 
            {
                byte result;
                if (byte.TryParse(value.ToString(), out result))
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

            MalParameterUInt8 parameterUInt8 = (MalParameterUInt8)malMember;
            // The same four harmonization cases as MalParameterInt8, applied to byte values.
            if (parameterUInt8.ValueList == null)
            {
                if (this.ValueList == null)
                {
                    // here we have no value range, so normalize range to min between plugin and configuration
                    if (this.MinValue < parameterUInt8.MinValue)
                        this.MinValue = parameterUInt8.MinValue;
                    if (this.MaxValue > parameterUInt8.MaxValue)
                        this.MaxValue = parameterUInt8.MaxValue;
                    return (this.MinValue <= this.MaxValue);
                }
                // first erase all elements from configuration list which are unknown by current plugin version
                for (int i = this.ValueList.ChildList.Count - 1; i >= 0; i--)
                {
                    byte value = (byte)((MalValue)this.ValueList.ChildList[i]).Value;
                    if (value < parameterUInt8.MinValue || value > parameterUInt8.MaxValue)
                        this.ValueList.ChildList.RemoveAt(i);
                }
            }
            else
            {
                if (this.ValueList == null)
                {
                    // no value list for this parameter, so take all super values in range
                    this.childList.Add(new MalValueList());
                    foreach (MalValue superValue in parameterUInt8.ValueList)
                    {
                        byte value = (byte)superValue.Value;
                        if (value >= this.MinValue && value <= this.MaxValue)
                            this.ValueList.AddChild(superValue);
                    }
                }
                else
                {
                    // first erase all elements from configuration list which are unknown by current plugin version
                    for (int i = this.ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        if (parameterUInt8.ValueList.FindValue((MalValue)this.ValueList.ChildList[i]) == null)
                            this.ValueList.ChildList.RemoveAt(i);
                    }
                }
            }

            // Harmonization succeeds only if at least one allowed value remains in the list.
            return (this.ValueList.ChildList.Count > 0);
        }

        /// <summary>
        /// Validates given object to be a valid value for this parameter.
        /// If the given value is not valid this function returns null, otherwise it returns the
        /// adapted value.
        /// </summary>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            byte validatedValue;
            if (!byte.TryParse(value.ToString(), out validatedValue))
            {
                // no valid byte as input
                ulong validatedULong;
                // "300" parses as a ulong but not as a byte, so it is reported as out of range;
                // "-1" fails both parses and is reported as an invalid format.
                if (ulong.TryParse(value.ToString(), out validatedULong))
                {
                    // not a byte, but a digit, so it's probably out of range
                    if (this.ValueList != null)
                        // this is probably an enum parameter, so we have to deliver the right text here
                        errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                    else
                        errorDescription = String.Format(Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue);
                }
                else
                {
                    // not a byte, not even a digit, so it's invalid
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                }
                return null;
            }
            else
            {
                // When a value list exists, it replaces the Min/Max check.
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
                else
                {
                    // here we assume that the value is in range for byte, because it converted
                    if (validatedValue < this.MinValue || validatedValue > this.MaxValue)
                    {
                        // out of our range, so invalid
                        errorDescription = String.Format(Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue);
                        return null;
                    }
                    else
                        // all tests done
                        return validatedValue;
                }
            }
        }

        #endregion

        #endregion

        #region internal extensions

        /// <summary>
        /// Gets minimum value of this parameter.
        /// This value is used in the MAL-generated validation function for this parameter.
        /// </summary>
        public byte MinValue
        {
            get { return GetValue(PARAMETER_MIN_VALUE, byte.MinValue); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        /// <summary>
        /// Gets maximum value of this parameter.
        /// This value is used in the MAL-generated validation function for this parameter.
        /// </summary>
        public byte MaxValue
        {
            get { return GetValue(PARAMETER_MAX_VALUE, byte.MaxValue); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }

        #endregion
    }
}
