/*
 * Typed property definitions that check user-entered values and narrow their own limits against a
 * matching property. Each class reports a MalPropertyType and keeps its limits (character counts,
 * minimum and maximum, resolution, unit type) as named parameters read through GetValue with a
 * default and written through ChangeValue. GetCheckedValue turns the input's ToString text into a
 * typed boxed value, or returns null, usually with errorDescription set to a resource message.
 * Harmonize first requires base.Harmonize to succeed, then casts the other member to the same
 * class and intersects ranges or value lists, returning false when nothing usable is left. The
 * enum and digit kinds reuse the Int32 rules with captions, and the input and output kinds
 * harmonize against the template's format definition instead of the member passed in.
 */
using System;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    #region String
    /// <summary>
    /// Text property whose only limits are a minimum and a maximum character count, both stored as
    /// named parameters.
    /// </summary>
    public class MalPropertyString : MalProperty
    {
        #region Constructors
        public MalPropertyString()
            : base()
        {
        }

        /// <summary>
        /// Stores both limits as parameters at construction. No check is made that minChar is at
        /// most maxChar.
        /// </summary>
        public MalPropertyString(int minChar, int maxChar)
            : base()
        {
            SetOrAddValue(PARAMETER_MIN_CHAR, minChar);
            SetOrAddValue(PARAMETER_MAX_CHAR, maxChar);
        }
        #endregion // Constructors

        #region Constants
        /// <summary>
        /// Parameter keys for the character limits. The getters and setters below use these keys,
        /// and so do the constructor's SetOrAddValue calls.
        /// </summary>
        public const string PARAMETER_MIN_CHAR = "minChar";
        public const string PARAMETER_MAX_CHAR = "maxChar";

        private const int defaultValueMinCharDefault = 0;
        /// <summary>
        /// Default for MaxChar when the parameter is read through GetValue.
        /// </summary>
        public const int MAX_STRING_LENGTH = 256;
        #endregion // Constants

        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.STRING; }
        }

        public override object InitValue
        {
            // Passes an empty string as the default, so the initial text can be empty.
            get { return GetValue(PARAMETER_INIT_VALUE, string.Empty); }
            // Stores the ToString text of whatever object is assigned, so a number assigned here
            // is kept as its string form.
            set { ChangeValue(PARAMETER_INIT_VALUE, value.ToString()); }
        }

        /// <summary>
        /// Harmonizes two string properties by character limit only. MinChar takes no part in it.
        /// </summary>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            if (!base.Harmonize(malMember, malNode))
            {
                return false;
            }

            // This cast throws InvalidCastException if the other member is not a
            // MalPropertyString.
            MalPropertyString malProperty = (MalPropertyString)malMember;

            // Unlike the numeric kinds, this narrows the other property's MaxChar down to this
            // one's and leaves this property unchanged. For example, this 100 and other 256 leaves
            // the other at 100.
            if (malProperty.MaxChar > this.MaxChar)
            {
                malProperty.MaxChar = this.MaxChar;
            }

            // Succeeds only if the other property can still hold at least one character.
            return (malProperty.MaxChar > 0);
        }

        /// <summary>
        /// Accepts any object by its ToString text and checks only its length. The returned value
        /// is the string itself, not the original object.
        /// </summary>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            string currentValue = value.ToString();

            // Worked case: with MinChar 5, the input "abc" fails here, and the message is
            // formatted with 3 and 5. An empty string passes when MinChar is 0.
            if (currentValue.Length < MinChar)
            {
                errorDescription = string.Format(Resources.VALUE_TOO_LESS_CHARACTERS, currentValue.Length, MinChar);
                return null;
            }

            // Both bounds are inclusive. With the default MaxChar of 256, a 256-character string
            // passes and a 257-character one fails.
            if (currentValue.Length > MaxChar)
            {
                errorDescription = string.Format(Resources.VALUE_TOO_MANY_CHARACTERS, currentValue.Length, MaxChar);
                return null;
            }

            return currentValue;
        }

        /// <summary>
        /// Lower length bound, with 0 as the default read from the parameters.
        /// </summary>
        public int MinChar
        {
            get { return GetValue(PARAMETER_MIN_CHAR, defaultValueMinCharDefault); }
            set { ChangeValue(PARAMETER_MIN_CHAR, value); }
        }

        /// <summary>
        /// Upper length bound, with MAX_STRING_LENGTH as the default.
        /// </summary>
        public int MaxChar
        {
            get { return GetValue(PARAMETER_MAX_CHAR, MAX_STRING_LENGTH); }
            set { ChangeValue(PARAMETER_MAX_CHAR, value); }
        }
    }
    #endregion // String

    #region Boolean
    /// <summary>
    /// Boolean property. It has no limits of its own and does not override Harmonize, so
    /// harmonizing uses only the base class rules.
    /// </summary>
    public class MalPropertyBoolean : MalProperty
    {
        #region Constants

        /// <summary>
        /// Default initial value used when none is stored.
        /// </summary>
        private const bool defaultValueDefault = true;
        #endregion // Constants

        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.BOOLEAN; }
        }

        public override object InitValue
        {
            get { return GetValue(PARAMETER_INIT_VALUE, defaultValueDefault); }
            // Text that bool.TryParse rejects, such as "1" or "yes", is ignored silently and
            // leaves the stored value unchanged.
            set
            {
                bool currentValue;
                if (bool.TryParse(value.ToString(), out currentValue))
                {
                    ChangeValue(PARAMETER_INIT_VALUE, currentValue);
                }
            }
        }

        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            bool currentValue;

            // bool.TryParse accepts "True" or "false" in any letter case, with surrounding white
            // space. Anything else yields the invalid-format message.
            if (!bool.TryParse(value.ToString(), out currentValue))
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }

            return currentValue;
        }
    }
    #endregion // Boolean

    #region UInt8
    /// <summary>
    /// Byte-valued property. It is limited either by an inclusive MinValue..MaxValue range or by an
    /// explicit list of allowed values, and the list wins when present.
    /// </summary>
    public class MalPropertyUInt8 : MalProperty
    {
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.UINT8; }
        }

        public override object InitValue
        {
            // The default initial value is MinValue, so an unset initial value follows the current
            // lower bound.
            get { return GetValue(PARAMETER_INIT_VALUE, MinValue); }
            set
            {
                byte currentValue;
                // Only text that parses as a byte (0 to 255) is stored. Other input is ignored.
                if (byte.TryParse(value.ToString(), out currentValue))
                {
                    ChangeValue(PARAMETER_INIT_VALUE, currentValue);
                }
            }
        }

        /// <summary>
        /// Narrows this property against another byte property, by range or by value list. Returns
        /// true only if at least one value remains allowed.
        /// </summary>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            if (!base.Harmonize(malMember, malNode))
            {
                return false;
            }

            // Throws InvalidCastException if the other member is a different property kind.
            MalPropertyUInt8 malProperty = (MalPropertyUInt8)malMember;

            // Four cases follow: neither has a list (intersect the ranges), only this has a list
            // (filter it by the other's range), only the other has a list (copy its in-range
            // entries), or both have lists (keep the common entries).
            if (malProperty.ValueList == null)
            {
                if (this.ValueList == null)
                {
                    // Range intersection. For example, this 0..200 and other 10..100 becomes
                    // 10..100. This 0..100 and other 150..255 becomes 150..100, which makes the
                    // return below false.
                    if (this.MinValue < malProperty.MinValue)
                    {
                        this.MinValue = malProperty.MinValue;
                    }

                    if (this.MaxValue > malProperty.MaxValue)
                    {
                        this.MaxValue = malProperty.MaxValue;
                    }

                    // This path returns before the final list-count check, because no list exists
                    // here.
                    return (this.MinValue <= this.MaxValue);
                }

                // Walks backwards so that RemoveAt does not shift entries that have not yet been
                // visited.
                for (int i = this.ValueList.ChildList.Count - 1; i >= 0; i--)
                {
                    // The list entry's Value must be boxed as a byte, or this unboxing cast
                    // throws.
                    byte value = (byte)((MalValue)this.ValueList.ChildList[i]).Value;

                    if (value < malProperty.MinValue || value > malProperty.MaxValue)
                    {
                        this.ValueList.ChildList.RemoveAt(i);
                    }
                }
            }
            else
            {
                // This has no list of its own, so a new list is added as a child. It is filled
                // with those of the other property's entries that fall inside this property's
                // current range.
                if (this.ValueList == null)
                {
                    childList.Add(new MalValueList());

                    foreach (MalValue value in malProperty.ValueList)
                    {
                        byte currentValue = (byte)value.Value;

                        if (currentValue >= this.MinValue && currentValue <= this.MaxValue)
                        {
                            this.ValueList.AddChild(value);
                        }
                    }
                }
                else
                {
                    // Both have lists, so only the entries that FindValue locates in the other
                    // property's list are kept.
                    for (int valuesIndex = this.ValueList.ChildList.Count - 1; valuesIndex >= 0; valuesIndex--)
                    {
                        if (malProperty.ValueList.FindValue((MalValue)this.ValueList.ChildList[valuesIndex]) == null)
                        {
                            this.ValueList.ChildList.RemoveAt(valuesIndex);
                        }
                    }
                }
            }

            // The list cases succeed only if at least one allowed value remains. An emptied list
            // means harmonizing failed.
            return (this.ValueList.ChildList.Count > 0);
        }

        /// <summary>
        /// The ulong fallback separates a well-formed number that is too large for a byte from text
        /// that is not a number at all, so that each gets its own error message.
        /// </summary>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            byte byteValue;
            ulong ulongValue;

            // Worked cases: "300" fails the byte parse but passes the ulong parse, giving
            // out-of-range (or not-available when a list exists). "-1" and "abc" fail both parses
            // and give invalid-format.
            if (!byte.TryParse(value.ToString(), out byteValue))
            {
                if (ulong.TryParse(value.ToString(), out ulongValue))
                {
                    if (this.ValueList != null)
                    {
                        errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                    }
                    else
                    {
                        errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
                    }
                }
                else
                {
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                }
                return null;
            }

            // When a value list exists, only membership counts, and MinValue and MaxValue are not
            // consulted.
            if (this.ValueList != null)
            {
                foreach (MalValue checkValue in this.ValueList)
                {
                    if (byteValue == (byte)checkValue.Value)
                    {
                        return byteValue;
                    }
                }
                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            // Range check, inclusive at both ends. The result is returned boxed as a byte.
            if (byteValue >= MinValue && byteValue <= MaxValue)
            {
                return byteValue;
            }

            errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
            return null;
        }

        public const string PARAMETER_MIN_VALUE = "minValue";
        public const string PARAMETER_MAX_VALUE = "maxValue";

        /// <summary>
        /// Defaults cover the full byte range, so a property with no stored limits accepts 0 to
        /// 255.
        /// </summary>
        private const byte defaultValueMinValueDefault = 0;
        private const byte defaultValueMaxValueDefault = 255;
        public byte MinValue
        {
            get { return GetValue(PARAMETER_MIN_VALUE, defaultValueMinValueDefault); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        public byte MaxValue
        {
            get { return GetValue(PARAMETER_MAX_VALUE, defaultValueMaxValueDefault); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }
    }
    #endregion // UInt8

    #region UInt16
    /// <summary>
    /// Unsigned 16-bit counterpart of the byte property, with the same range and list rules and the
    /// same four harmonizing cases.
    /// </summary>
    public class MalPropertyUInt16 : MalProperty
    {
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.UINT16; }
        }

        public override object InitValue
        {
            // The initial value defaults to the current MinValue.
            get { return GetValue(PARAMETER_INIT_VALUE, MinValue); }
            set
            {
                ushort currentValue;
                if (ushort.TryParse(value.ToString(), out currentValue))
                {
                    ChangeValue(PARAMETER_INIT_VALUE, currentValue);
                }
            }
        }

        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            if (!base.Harmonize(malMember, malNode))
            {
                return false;
            }

            // Throws InvalidCastException if the other member is not a MalPropertyUInt16.
            MalPropertyUInt16 malProperty = (MalPropertyUInt16)malMember;

            // Same four-way intersection as the byte kind. For example, ranges 0..65535 and
            // 1000..2000 narrow this to 1000..2000.
            if (malProperty.ValueList == null)
            {
                if (this.ValueList == null)
                {
                    if (this.MinValue < malProperty.MinValue)
                    {
                        this.MinValue = malProperty.MinValue;
                    }

                    if (this.MaxValue > malProperty.MaxValue)
                    {
                        this.MaxValue = malProperty.MaxValue;
                    }

                    return (this.MinValue <= this.MaxValue);
                }

                // Backward removal keeps the indexes of unvisited entries stable.
                for (int valuesIndex = this.ValueList.ChildList.Count - 1; valuesIndex >= 0; valuesIndex--)
                {
                    ushort value = (ushort)((MalValue)this.ValueList.ChildList[valuesIndex]).Value;

                    if (value < malProperty.MinValue || value > malProperty.MaxValue)
                    {
                        this.ValueList.ChildList.RemoveAt(valuesIndex);
                    }
                }
            }
            else
            {
                if (this.ValueList == null)
                {
                    // A missing list on this side is created and filled with the other property's
                    // entries that lie within this range.
                    childList.Add(new MalValueList());

                    foreach (MalValue value in malProperty.ValueList)
                    {
                        ushort currentValue = (ushort)value.Value;

                        if (currentValue >= this.MinValue && currentValue <= this.MaxValue)
                        {
                            this.ValueList.AddChild(value);
                        }
                    }
                }
                else
                {
                    for (int valuesIndex = this.ValueList.ChildList.Count - 1; valuesIndex >= 0; valuesIndex--)
                    {
                        if (malProperty.ValueList.FindValue((MalValue)this.ValueList.ChildList[valuesIndex]) == null)
                        {
                            this.ValueList.ChildList.RemoveAt(valuesIndex);
                        }
                    }
                }
            }

            // Succeeds only if the resulting value list is non-empty.
            return (this.ValueList.ChildList.Count > 0);
        }

        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            ushort ushortValue;
            ulong ulongValue;


            // Worked case: "70000" overflows ushort but parses as ulong, so it is reported as out
            // of range rather than badly formatted.
            if (!ushort.TryParse(value.ToString(), out ushortValue))
            {
                if (ulong.TryParse(value.ToString(), out ulongValue))
                {
                    if (this.ValueList != null)
                    {
                        errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                    }
                    else
                    {
                        errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
                    }
                }
                else
                {
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                }
                return null;
            }

            // The value list takes precedence over the numeric range.
            if (this.ValueList != null)
            {
                foreach (MalValue checkValue in this.ValueList)
                {
                    if (ushortValue == (ushort)checkValue.Value)
                    {
                        return ushortValue;
                    }
                }
                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            if (ushortValue >= MinValue && ushortValue <= MaxValue)
            {
                return ushortValue;
            }

            errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
            return null;
        }

        public const string PARAMETER_MIN_VALUE = "minValue";
        public const string PARAMETER_MAX_VALUE = "maxValue";

        /// <summary>
        /// Defaults span the whole ushort range, 0 to 65535.
        /// </summary>
        private const ushort defaultValueMinValueDefault = 0;
        private const ushort defaultValueMaxValueDefault = 65535;
        public ushort MinValue
        {
            get { return GetValue(PARAMETER_MIN_VALUE, defaultValueMinValueDefault); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        public ushort MaxValue
        {
            get { return GetValue(PARAMETER_MAX_VALUE, defaultValueMaxValueDefault); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }
    }
    #endregion // UInt16

    #region Int32
    /// <summary>
    /// Signed 32-bit property. It is also the base for the enum and digit kinds, which inherit its
    /// range, list and harmonizing rules.
    /// </summary>
    public class MalPropertyInt32 : MalProperty
    {
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.INT32; }
        }

        public override object InitValue
        {
            // The initial value defaults to MinValue, which is int.MinValue unless a lower bound
            // is stored.
            get { return GetValue(PARAMETER_INIT_VALUE, MinValue); }
            set
            {
                int currentValue;
                if (int.TryParse(value.ToString(), out currentValue))
                {
                    ChangeValue(PARAMETER_INIT_VALUE, currentValue);
                }
            }
        }

        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            if (!base.Harmonize(malMember, malNode))
            {
                return false;
            }

            // Throws InvalidCastException if the other member is not a MalPropertyInt32 or a
            // subclass of it.
            MalPropertyInt32 malProperty = (MalPropertyInt32)malMember;

            if (malProperty.ValueList == null)
            {
                if (this.ValueList == null)
                {
                    // Range intersection. For example, -100..100 and 0..500 narrows this to
                    // 0..100.
                    if (this.MinValue < malProperty.MinValue)
                    {
                        this.MinValue = malProperty.MinValue;
                    }

                    if (this.MaxValue > malProperty.MaxValue)
                    {
                        this.MaxValue = malProperty.MaxValue;
                    }

                    return (this.MinValue <= this.MaxValue);
                }

                // Removes list entries outside the other property's range, from the end backwards
                // so that RemoveAt does not skip entries.
                for (int i = this.ValueList.ChildList.Count - 1; i >= 0; i--)
                {
                    int value = (int)((MalValue)this.ValueList.ChildList[i]).Value;

                    if (value < malProperty.MinValue || value > malProperty.MaxValue)
                    {
                        this.ValueList.ChildList.RemoveAt(i);
                    }
                }
            }
            else
            {
                if (this.ValueList == null)
                {
                    // Keeps a direct reference to the new list and fills it through that
                    // reference, not through the ValueList property.
                    MalValueList tmpValueList = new MalValueList();
                    childList.Add(tmpValueList);

                    foreach (MalValue value in malProperty.ValueList)
                    {
                        int currentValue = (int)value.Value;

                        if (currentValue >= this.MinValue && currentValue <= this.MaxValue)
                        {
                            tmpValueList.AddChild(value);
                        }
                    }
                }
                else
                {
                    // Both sides have lists, so this list is cut to the entries that also exist in
                    // the other property's list.
                    for (int valuesIndex = this.ValueList.ChildList.Count - 1; valuesIndex >= 0; valuesIndex--)
                    {
                        if (malProperty.ValueList.FindValue((MalValue)this.ValueList.ChildList[valuesIndex]) == null)
                        {
                            this.ValueList.ChildList.RemoveAt(valuesIndex);
                        }
                    }
                }
            }

            return (this.ValueList.ChildList.Count > 0);
        }

        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            int intValue;
            long longValue;


            // The long fallback catches integers beyond the int range. For example, "3000000000"
            // is reported as out of range (or not available), while "1.5" fails both parses and is
            // reported as invalid format.
            if (!int.TryParse(value.ToString(), out intValue))
            {
                if (long.TryParse(value.ToString(), out longValue))
                {
                    if (this.ValueList != null)
                    {
                        errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                    }
                    else
                    {
                        errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
                    }
                }
                else
                {
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                }
                return null;
            }

            if (this.ValueList != null)
            {
                // Members are compared after unboxing each list value as an int, so list entries
                // must hold boxed ints.
                foreach (MalValue checkValue in this.ValueList)
                {
                    if (intValue == (int)checkValue.Value)
                    {
                        return intValue;
                    }
                }
                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            if (intValue >= MinValue && intValue <= MaxValue)
            {
                return intValue;
            }

            errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
            return null;
        }

        public const string PARAMETER_MIN_VALUE = "minValue";
        public const string PARAMETER_MAX_VALUE = "maxValue";

        /// <summary>
        /// Defaults span the full int range, so no range limit applies until one is stored.
        /// </summary>
        private const int defaultValueMinValueDefault = int.MinValue;
        private const int defaultValueMaxValueDefault = int.MaxValue;
        public int MinValue
        {
            get { return GetValue(PARAMETER_MIN_VALUE, defaultValueMinValueDefault); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        public int MaxValue
        {
            get { return GetValue(PARAMETER_MAX_VALUE, defaultValueMaxValueDefault); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }
    }
    #endregion // Int32

    #region UInt32
    /// <summary>
    /// Unsigned 32-bit property, following the same range, list and harmonizing scheme as the other
    /// integer kinds.
    /// </summary>
    public class MalPropertyUInt32 : MalProperty
    {
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.UINT32; }
        }

        public override object InitValue
        {
            // The initial value defaults to MinValue.
            get { return GetValue(PARAMETER_INIT_VALUE, MinValue); }
            set
            {
                uint currentValue;
                if (uint.TryParse(value.ToString(), out currentValue))
                {
                    ChangeValue(PARAMETER_INIT_VALUE, currentValue);
                }
            }
        }

        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            if (!base.Harmonize(malMember, malNode))
            {
                return false;
            }

            // Throws InvalidCastException if the other member is not a MalPropertyUInt32.
            MalPropertyUInt32 malProperty = (MalPropertyUInt32)malMember;

            if (malProperty.ValueList == null)
            {
                if (this.ValueList == null)
                {
                    if (this.MinValue < malProperty.MinValue)
                    {
                        this.MinValue = malProperty.MinValue;
                    }

                    if (this.MaxValue > malProperty.MaxValue)
                    {
                        this.MaxValue = malProperty.MaxValue;
                    }

                    return (this.MinValue <= this.MaxValue);
                }

                // Filters this list by the other property's range, walking backwards for stable
                // removal.
                for (int i = this.ValueList.ChildList.Count - 1; i >= 0; i--)
                {
                    uint value = (uint)((MalValue)this.ValueList.ChildList[i]).Value;

                    if (value < malProperty.MinValue || value > malProperty.MaxValue)
                    {
                        this.ValueList.ChildList.RemoveAt(i);
                    }
                }
            }
            else
            {
                if (this.ValueList == null)
                {
                    // Creates this property's list and copies in the other property's entries that
                    // lie inside this range.
                    childList.Add(new MalValueList());

                    foreach (MalValue value in malProperty.ValueList)
                    {
                        uint currentValue = (uint)value.Value;

                        if (currentValue >= this.MinValue && currentValue <= this.MaxValue)
                        {
                            this.ValueList.AddChild(value);
                        }
                    }
                }
                else
                {
                    for (int valuesIndex = this.ValueList.ChildList.Count - 1; valuesIndex >= 0; valuesIndex--)
                    {
                        if (malProperty.ValueList.FindValue((MalValue)this.ValueList.ChildList[valuesIndex]) == null)
                        {
                            this.ValueList.ChildList.RemoveAt(valuesIndex);
                        }
                    }
                }
            }

            // Harmonizing through a list succeeds only if at least one value remains.
            return (this.ValueList.ChildList.Count > 0);
        }

        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            uint uintValue;
            ulong ulongValue;


            // The ulong fallback catches values above uint.MaxValue. Negative text such as "-5"
            // fails both parses and is reported as invalid format.
            if (!uint.TryParse(value.ToString(), out uintValue))
            {
                if (ulong.TryParse(value.ToString(), out ulongValue))
                {
                    if (this.ValueList != null)
                    {
                        errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                    }
                    else
                    {
                        errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
                    }
                }
                else
                {
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                }
                return null;
            }

            if (this.ValueList != null)
            {
                foreach (MalValue checkValue in this.ValueList)
                {
                    if (uintValue == (uint)checkValue.Value)
                    {
                        return uintValue;
                    }
                }
                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            // Inclusive range check. Defaults of 0 and uint.MaxValue accept every parsed value.
            if (uintValue >= MinValue && uintValue <= MaxValue)
            {
                return uintValue;
            }

            errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
            return null;
        }

        public const string PARAMETER_MIN_VALUE = "minValue";
        public const string PARAMETER_MAX_VALUE = "maxValue";

        /// <summary>
        /// Defaults span the full uint range.
        /// </summary>
        private const uint defaultValueMinValueDefault = uint.MinValue;
        private const uint defaultValueMaxValueDefault = uint.MaxValue;
        public uint MinValue
        {
            get { return GetValue(PARAMETER_MIN_VALUE, defaultValueMinValueDefault); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        public uint MaxValue
        {
            get { return GetValue(PARAMETER_MAX_VALUE, defaultValueMaxValueDefault); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }
    }
    #endregion // UInt32

    #region Double
    /// <summary>
    /// Floating-point property. It adds an optional Resolution step to the range and list checks,
    /// and it accepts list entries within a tolerance.
    /// </summary>
    public class MalPropertyDouble : MalProperty
    {
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.DOUBLE; }
        }

        public override object InitValue
        {
            // The initial value defaults to MinValue, which is double.MinValue unless a bound is
            // stored.
            get { return GetValue(PARAMETER_INIT_VALUE, MinValue); }
            set
            {
                double currentValue;
                if (double.TryParse(value.ToString(), out currentValue))
                {
                    ChangeValue(PARAMETER_INIT_VALUE, currentValue);
                }
            }
        }

        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            if (!base.Harmonize(malMember, malNode))
            {
                return false;
            }

            // Throws InvalidCastException if the other member is not a MalPropertyDouble or a
            // subclass of it.
            MalPropertyDouble malProperty = (MalPropertyDouble)malMember;

            // Same four-way intersection as the integer kinds. Resolution is not harmonized.
            if (malProperty.ValueList == null)
            {
                if (this.ValueList == null)
                {
                    if (this.MinValue < malProperty.MinValue)
                    {
                        this.MinValue = malProperty.MinValue;
                    }

                    if (this.MaxValue > malProperty.MaxValue)
                    {
                        this.MaxValue = malProperty.MaxValue;
                    }

                    return (this.MinValue <= this.MaxValue);
                }

                for (int i = this.ValueList.ChildList.Count - 1; i >= 0; i--)
                {
                    // List entries are unboxed as double here, so they must hold boxed doubles.
                    double value = (double)((MalValue)this.ValueList.ChildList[i]).Value;

                    if (value < malProperty.MinValue || value > malProperty.MaxValue)
                    {
                        this.ValueList.ChildList.RemoveAt(i);
                    }
                }
            }
            else
            {
                if (this.ValueList == null)
                {
                    // Adds a new list to this property and fills it with the other property's
                    // entries that fall within this range.
                    childList.Add(new MalValueList());

                    foreach (MalValue value in malProperty.ValueList)
                    {
                        double currentValue = (double)value.Value;

                        if (currentValue >= this.MinValue && currentValue <= this.MaxValue)
                        {
                            this.ValueList.AddChild(value);
                        }
                    }
                }
                else
                {
                    for (int valuesIndex = this.ValueList.ChildList.Count - 1; valuesIndex >= 0; valuesIndex--)
                    {
                        if (malProperty.ValueList.FindValue((MalValue)this.ValueList.ChildList[valuesIndex]) == null)
                        {
                            this.ValueList.ChildList.RemoveAt(valuesIndex);
                        }
                    }
                }
            }

            // Harmonizing through a list succeeds only if the list is not empty.
            return (this.ValueList.ChildList.Count > 0);
        }

        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            double doubleValue;

            // There is no wider fallback parse, so every parse failure is reported as invalid
            // format.
            if (!double.TryParse(value.ToString(), out doubleValue))
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }

            if (this.ValueList != null)
            {
                foreach (MalValue checkValue in this.ValueList)
                {
                    // An exact match is tried first and returns the parsed value itself.
                    if (doubleValue == (double)checkValue.Value)
                    {
                        return doubleValue;
                    }
                }

                // Second pass: a tolerance of 0.1 is passed to ConvertTool.CheckFloat. On a hit,
                // the list entry's own stored value is returned rather than the parsed one, so the
                // result matches the list exactly.
                foreach (MalValue checkValue in this.ValueList)
                {
                    if (ConvertTool.CheckFloat(doubleValue, (double)checkValue.Value, 0.1))
                    {
                        return checkValue.Value;
                    }
                }

                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            // Range check, inclusive at both ends. With the default bounds, any finite parsed
            // value passes.
            if (doubleValue < MinValue || doubleValue > MaxValue)
            {
                errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
                return null;
            }

            // A resolution of 0 or less turns off the step check and the snapping.
            if (this.Resolution > 0.0)
            {
                // IEEERemainder measures the distance to the nearest multiple of Resolution. For
                // example, with Resolution 0.5, the value 2.5 gives 0 and passes, while 2.3 gives
                // -0.2 and is rejected because 0.2 exceeds 0.001.
                if (Math.Abs(Math.IEEERemainder(doubleValue, this.Resolution)) > 0.001)
                {
                    errorDescription = string.Format(Resources.VALUE_RESOLUTION, this.Resolution);
                    return null;
                }

                // Snaps an accepted value to an exact multiple. For example, 2.5 / 0.5 = 5,
                // rounded to 5, times 0.5 gives 2.5.
                doubleValue = (float)Math.Round(doubleValue / this.Resolution);
                doubleValue *= this.Resolution;
            }

            return doubleValue;
        }

        public const string PARAMETER_MIN_VALUE = "minValue";
        public const string PARAMETER_MAX_VALUE = "maxValue";
        public const string PARAMETER_RESOLUTION = "resolution";

        private const double defaultValueMinValueDefault = double.MinValue;
        private const double defaultValueMaxValueDefault = double.MaxValue;
        /// <summary>
        /// The default resolution of 0.0 means no step check is applied.
        /// </summary>
        private const double defaultValueResolutionDefault = 0.0;
        public double MinValue
        {
            get { return GetValue(PARAMETER_MIN_VALUE, defaultValueMinValueDefault); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        public double MaxValue
        {
            get { return GetValue(PARAMETER_MAX_VALUE, defaultValueMaxValueDefault); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }

        public double Resolution
        {
            get { return GetValue(PARAMETER_RESOLUTION, defaultValueResolutionDefault); }
            set { ChangeValue(PARAMETER_RESOLUTION, value); }
        }
    }
    #endregion // Double

    #region ValueWithUnit
    /// <summary>
    /// Double property whose text carries a physical unit. Parsing and display go through
    /// UnitConverter with the stored UnitType, and the inherited range, list and harmonizing rules
    /// are kept.
    /// </summary>
    public class MalPropertyValueWithUnit : MalPropertyDouble
    {
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.VALUE_WITH_UNIT; }
        }

        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            // A NaN result from ScanUnitString is treated as a parse failure just below.
            double doubleValue = CALVETIX.Shared.Base.UnitConverter.ScanUnitString(value.ToString(), this.UnitType);

            if (double.IsNaN(doubleValue))
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }

            // List entries are matched by comparing display strings in the current unit. Values
            // that look the same once formatted are accepted even if their raw doubles differ
            // slightly.
            if (this.ValueList != null)
            {
                string strDoubleValue = CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString(doubleValue, this.UnitType);

                foreach (MalValue checkValue in this.ValueList)
                {
                    if (strDoubleValue == CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString((double)checkValue.Value, this.UnitType))
                    {
                        // On a match, the parsed value is returned, not the list entry's value.
                        return doubleValue;
                    }
                }

                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            if (doubleValue < MinValue || doubleValue > MaxValue)
            {
                // The bounds in the message are formatted with the unit, as the user would see
                // them.
                errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE,
                                CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString(MinValue, this.UnitType),
                                CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString(MaxValue, this.UnitType));
                return null;
            }

            // The same step check and snapping as the base double kind, but the error message
            // shows Resolution with its unit.
            if (this.Resolution > 0.0)
            {
                if (Math.Abs(Math.IEEERemainder(doubleValue, this.Resolution)) > 0.001)
                {
                    errorDescription = string.Format(Resources.VALUE_RESOLUTION, CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString(this.Resolution, this.UnitType));
                    return null;
                }

                doubleValue = (float)Math.Round(doubleValue / this.Resolution);
                doubleValue *= this.Resolution;
            }

            return doubleValue;
        }

        public const string PARAMETER_UNIT_TYPE = "unitType";

        private const PhysicalDimensionTypes defaultValueUnitTypeDefault = PhysicalDimensionTypes.NONE;
        /// <summary>
        /// Stored as an int parameter and cast back to the enum on every read. The default is NONE.
        /// </summary>
        public PhysicalDimensionTypes UnitType
        {
            get { return (PhysicalDimensionTypes)GetValue(PARAMETER_UNIT_TYPE, (int)defaultValueUnitTypeDefault); }
            set { ChangeValue(PARAMETER_UNIT_TYPE, (int)value); }
        }

        public MalPropertyValueWithUnit()
            : base()
        {
        }

        /// <summary>
        /// This constructor calls the parameterless base constructor implicitly and then stores the
        /// unit type.
        /// </summary>
        public MalPropertyValueWithUnit(PhysicalDimensionTypes unitType)
        {
            this.UnitType = unitType;
        }

        /// <summary>
        /// The value must be a boxed double, or the cast throws.
        /// </summary>
        public override string GetDisplayValue(object value)
        {
            return CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString((double)value, this.UnitType);
        }
    }
    #endregion // ValueWithUnit

    #region Enum
    /// <summary>
    /// Int32 property shown through captions. Checking and harmonizing are inherited, and only the
    /// display text and the reported type differ.
    /// </summary>
    public class MalPropertyEnum : MalPropertyInt32
    {
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.ENUM; }
        }

        /// <summary>
        /// Matches by comparing ToString texts, so a boxed int and an equal-looking string both
        /// find the entry. An empty string is returned when there is no list or no match.
        /// </summary>
        public override string GetDisplayValue(object value)
        {
            if (this.ValueList == null)
            {
                return string.Empty;
            }

            foreach (MalValue checkValue in this.ValueList)
            {
                if (value.ToString() == checkValue.Value.ToString())
                {
                    return checkValue.Caption;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Shows a given list entry by its caption.
        /// </summary>
        public override string GetDisplayValue(MalValue value)
        {
            return value.Caption;
        }
    }
    #endregion // Enum

    #region Digits
    /// <summary>
    /// Int32 property limited to a fixed choice: -1 for the "automatic" setting and the digits 0 to
    /// 9. It reports itself as an enum.
    /// </summary>
    public class MalPropertyDigits : MalPropertyInt32
    {
        public MalPropertyDigits()
        {
            // Reuses an existing list if the base already holds one. Otherwise a new list is added
            // as a child before it is filled.
            MalValueList valueList = this.ValueList;
            if (valueList == null)
            {
                valueList = new MalValueList();
                this.AddChild(valueList);
            }

            // Adds 11 entries: -1 with the AUTOMATICALLY caption, then 0 to 9 captioned with their
            // own digit.
            valueList.ChildList.Add(new MalValue(-1, Resources.AUTOMATICALLY));
            for (int i = 0; i < 10; i++)
            {
                valueList.ChildList.Add(new MalValue(i, i.ToString()));
            }
        }

        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.ENUM; }
        }

        /// <summary>
        /// Accepts either an integer found in the list or the AUTOMATICALLY caption text. The range
        /// check of the Int32 kind is not used.
        /// </summary>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            int intValue;
            if (!int.TryParse(value.ToString(), out intValue))
            {
                // Non-numeric text equal to the AUTOMATICALLY caption maps to -1. Any other
                // non-numeric text returns null without setting errorDescription.
                if (string.Compare(value.ToString(), Resources.AUTOMATICALLY) == 0)
                {
                    return -1;
                }
                return null;
            }

            // A number is accepted only if it is a list entry. For example, "5" returns 5, while
            // "12" gives the not-available message.
            if (this.ValueList != null)
            {
                foreach (MalValue checkValue in this.ValueList)
                {
                    if (intValue == (int)checkValue.Value)
                    {
                        return intValue;
                    }
                }
                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            // Without a list, no value is accepted, and no error text is set.
            return null;
        }

        /// <summary>
        /// Looks up the caption by ToString comparison. For example, -1 shows as the AUTOMATICALLY
        /// caption and 3 shows as "3".
        /// </summary>
        public override string GetDisplayValue(object value)
        {
            if (this.ValueList == null)
            {
                return string.Empty;
            }

            foreach (MalValue checkValue in this.ValueList)
            {
                if (value.ToString() == checkValue.Value.ToString())
                {
                    return checkValue.Caption;
                }
            }

            return string.Empty;
        }

        public override string GetDisplayValue(MalValue value)
        {
            return value.Caption;
        }
    }
    #endregion // Digits

    #region Input
    /// <summary>
    /// Boolean property bound to the input property of the node template's format definition, not
    /// to the member it is harmonized with.
    /// </summary>
    public class MalPropertyInput : MalPropertyBoolean
    {
        /// <summary>
        /// Returns null when the node has no template or the template has no format definition.
        /// Otherwise it returns a clone of the definition's input property, made with a fresh
        /// IDServer.
        /// </summary>
        public override MalMember CreateHarmonizeClone(IMalNodeIPEmotion malNode)
        {
            MalTemplate malTemplate = malNode.MalTemplate;
            if (malTemplate == null)
            {
                return null;
            }
            MalFormatDefinition formatDefinition = malTemplate.FormatDefinition;
            if (formatDefinition == null)
            {
                return null;
            }
            return (MalPropertyBoolean)formatDefinition.InputProperty.Clone(new IDServer());
        }

        /// <summary>
        /// The malMember argument is ignored. Harmonizing always runs against the format
        /// definition's input property, and it fails when the template or the definition is
        /// missing.
        /// </summary>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            MalTemplate malTemplate = malNode.MalTemplate;
            if (malTemplate == null)
            {
                return false;
            }
            MalFormatDefinition formatDefinition = malTemplate.FormatDefinition;
            if (formatDefinition == null)
            {
                return false;
            }
            // MalPropertyBoolean does not override Harmonize, so this reaches the base property's
            // rules.
            return base.Harmonize(formatDefinition.InputProperty, malNode);
        }
    }
    #endregion // Input

    #region Output
    /// <summary>
    /// Boolean property bound to the output property of the node template's format definition. It
    /// mirrors the input kind.
    /// </summary>
    public class MalPropertyOutput : MalPropertyBoolean
    {
        /// <summary>
        /// Returns null if the template or the format definition is missing. Otherwise it returns a
        /// clone of the output property, made with a fresh IDServer.
        /// </summary>
        public override MalMember CreateHarmonizeClone(IMalNodeIPEmotion malNode)
        {
            MalTemplate malTemplate = malNode.MalTemplate;
            if (malTemplate == null)
            {
                return null;
            }
            MalFormatDefinition formatDefinition = malTemplate.FormatDefinition;
            if (formatDefinition == null)
            {
                return null;
            }
            return (MalPropertyBoolean)formatDefinition.OutputProperty.Clone(new IDServer());
        }

        /// <summary>
        /// The given malMember is not used. The output property of the format definition is the
        /// only comparison target.
        /// </summary>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            MalTemplate malTemplate = malNode.MalTemplate;
            if (malTemplate == null)
            {
                return false;
            }
            MalFormatDefinition formatDefinition = malTemplate.FormatDefinition;
            if (formatDefinition == null)
            {
                return false;
            }
            // Delegates to the base Boolean harmonizing, which applies the base property rules.
            return base.Harmonize(formatDefinition.OutputProperty, malNode);
        }
    }
    #endregion // Output
}
