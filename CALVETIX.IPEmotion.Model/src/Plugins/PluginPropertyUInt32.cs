/*
 * Unsigned counterpart of the Int32 property. Values are limited by MinValue and MaxValue, which
 * default to 0 and UInt32.MaxValue, or by a value list. Harmonize reconciles these limits with
 * another UInt32 member, and GetCheckedValue validates input against them.
 */
using System;
using CALVETIX.IPEmotion.Model.Properties;


namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginPropertyUInt32 : PluginPropertyGenericInt
    {
        public override PluginMemberValueType MemberValueType
        {
            get { return PluginMemberValueType.UINT32; }
        }

        public override object InitValue
        {
            get
            {
                // When no init value is stored, this falls back to MinValue, which is zero unless
                // set.
                return (uint)GetValue(PARAMETER_INIT_VALUE, MinValue);
            }
            set
            {
                uint initValue;
                // Negative or non-numeric text fails uint parsing and leaves the init value
                // unchanged.
                if (uint.TryParse(value.ToString(), out initValue))
                    ChangeValue(PARAMETER_INIT_VALUE, initValue);
            }
        }

        public override bool Harmonize(PluginMember PluginMember, IPluginNodeIPEmotion malNode)
        {
            if (!base.Harmonize(PluginMember, malNode))
                return false;

            PluginPropertyUInt32 targetPluginMember = (PluginPropertyUInt32)PluginMember;
            if (targetPluginMember.ValueList == null)
            {
                if (this.ValueList == null)
                {
                    // When neither side has a list, the target's range is clipped to the overlap.
                    // For example, target 0..1000 against this 10..50 becomes 10..50, while an
                    // empty overlap returns false.
                    if (targetPluginMember.MinValue < this.MinValue)
                        targetPluginMember.MinValue = this.MinValue;
                    if (targetPluginMember.MaxValue > this.MaxValue)
                        targetPluginMember.MaxValue = this.MaxValue;

                    return targetPluginMember.MinValue <= targetPluginMember.MaxValue;
                }
                else
                {
                    // When only this side has a list, out-of-range entries are removed from the
                    // end backwards, which keeps earlier indices valid during RemoveAt.
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        UInt32 value = (uint)((PluginValue)ValueList.ChildList[i]).Value;
                        if (value < targetPluginMember.MinValue || value > targetPluginMember.MaxValue)
                            ValueList.ChildList.RemoveAt(i);
                    }
                }
            }
            else
            {
                if (this.ValueList == null)
                {
                    // When only the target has a list, a new list is added to this member and
                    // filled with those target entries that lie inside this member's range.
                    this.childList.Add(new PluginValueList());
                    foreach (PluginValue lValue in targetPluginMember.ValueList)
                    {
                        UInt32 intValue = (uint)(lValue.Value);
                        if (intValue >= this.MinValue && intValue <= this.MaxValue)
                            this.ValueList.AddChild(lValue);
                    }
                }
                else
                {
                    // When both sides have lists, entries that FindValue cannot match by text in
                    // the target's list are removed.
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        if (targetPluginMember.ValueList.FindValue((PluginValue)ValueList.ChildList[i]) == null)
                            ValueList.ChildList.RemoveAt(i);
                    }
                }

            }
            // Fails when no allowed value survives.
            return ValueList.ChildList.Count > 0;
        }

        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            uint readValue;

            if (!uint.TryParse(value.ToString(), out readValue))
            {
                ulong longValue;
                // Text that parses as a ulong is a number beyond UInt32, such as "5000000000", and
                // gets a range or not-available message. "-1" fails both parses and is reported as
                // a format error.
                if (ulong.TryParse(value.ToString(), out longValue))
                    errorDescription = ValueList == null ? String.Format(Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue) : String.Format(Resources.VALUE_NOT_AVAILABLE);
                else
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }

            if (this.ValueList != null)
            {
                foreach (PluginValue pValue in this.ValueList)
                {
                    // Each entry's Value must be a boxed uint for this unboxing cast to succeed.
                    UInt32 intValue = (uint)(pValue.Value);
                    if (readValue == intValue)
                        return readValue;
                }
                errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            if (readValue < this.MinValue || readValue > this.MaxValue)
            {
                errorDescription = String.Format(Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue);
                return null;
            }

            return readValue;
        }

        /// <summary>
        /// Minimum Value.
        /// </summary>
        public uint MinValue
        {
            get { return (uint)GetValue(PARAMETER_MIN_VALUE, UInt32.MinValue); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }
        /// <summary>
        /// Maximum Value.
        /// </summary>
        public uint MaxValue
        {
            get { return (uint)GetValue(PARAMETER_MAX_VALUE, UInt32.MaxValue); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }
    }
}
