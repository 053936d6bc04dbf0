/*
 * Int32 property limited either by a minimum and maximum or by an explicit value list. Harmonize
 * reconciles these limits with another Int32 member, narrowing whichever side holds them.
 * GetCheckedValue parses the input, checks it against the list or the range, and writes the reason
 * for any rejection into errorDescription.
 */
using System;
using CALVETIX.IPEmotion.Model.Properties;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginPropertyInt32 : PluginPropertyGenericInt
    {
        public override PluginMemberValueType MemberValueType
        {
            get { return PluginMemberValueType.INT32; }
        }

        public override object InitValue
        {
            get
            {
                // When no init value is stored, this falls back to MinValue, which is
                // Int32.MinValue unless set.
                return (int)GetValue(PARAMETER_INIT_VALUE, MinValue);
            }
            set
            {
                int initValue;
                // Text that does not parse as an int leaves the init value unchanged.
                if (int.TryParse(value.ToString(), out initValue))
                    ChangeValue(PARAMETER_INIT_VALUE, initValue);
            }
        }

        public override bool Harmonize(PluginMember PluginMember, IPluginNodeIPEmotion malNode)
        {
            if (!base.Harmonize(PluginMember, malNode))
                return false;

            PluginPropertyInt32 targetPluginMember = (PluginPropertyInt32)PluginMember;
            if (targetPluginMember.ValueList == null)
            {
                if (this.ValueList == null)
                {
                    // When neither side has a list, the target's range shrinks to the overlap. For
                    // example, target -10..10 against this 0..100 becomes 0..10 and succeeds,
                    // while no overlap returns false.
                    if (targetPluginMember.MinValue < this.MinValue)
                        targetPluginMember.MinValue = this.MinValue;
                    if (targetPluginMember.MaxValue > this.MaxValue)
                        targetPluginMember.MaxValue = this.MaxValue;

                    return targetPluginMember.MinValue <= targetPluginMember.MaxValue;
                }
                else
                {
                    // When only this side has a list, entries outside the target's range are
                    // removed. The loop walks backwards so that RemoveAt leaves the indices still
                    // to be visited intact.
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        Int32 value = (int)((PluginValue)ValueList.ChildList[i]).Value;
                        if (value < targetPluginMember.MinValue || value > targetPluginMember.MaxValue)
                            ValueList.ChildList.RemoveAt(i);
                    }
                }
            }
            else
            {
                if (this.ValueList == null)
                {
                    // When only the target has a list, this member gains a new list holding those
                    // target entries that lie within this member's range.
                    PluginValueList lValueList = new PluginValueList();
                    this.childList.Add(lValueList);
                    foreach (PluginValue lValue in targetPluginMember.ValueList)
                    {
                        Int32 intValue = (int)(lValue.Value);
                        if (intValue >= this.MinValue && intValue <= this.MaxValue)
                            lValueList.AddChild(lValue);
                    }
                }
                else
                {
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        // When both sides have lists, entries that FindValue cannot find in the
                        // target's list, comparing by text, are removed.
                        if (targetPluginMember.ValueList.FindValue((PluginValue)ValueList.ChildList[i]) == null)
                            ValueList.ChildList.RemoveAt(i);
                    }
                }

            }
            // Each list case succeeds only if at least one value remains.
            return ValueList.ChildList.Count > 0;
        }

        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            int readValue;

            if (!int.TryParse(value.ToString(), out readValue))
            {
                long longResult;
                // A value that fits a long but not an int, such as "3000000000", is numeric but
                // too large. It is reported as out of range, or as not available when a list
                // exists; anything else is a format error.
                if (long.TryParse(value.ToString(), out longResult))
                    errorDescription = ValueList == null ? String.Format(Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue) : String.Format(Resources.VALUE_NOT_AVAILABLE);
                else 
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }

            if (this.ValueList != null)
            {
                foreach (PluginValue pValue in this.ValueList)
                {
                    // Unboxing requires each entry's Value to be a boxed int; any other numeric
                    // type would throw.
                    Int32 intValue = (int)(pValue.Value);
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
        public int MinValue
        {
            get { return (int)GetValue(PARAMETER_MIN_VALUE, Int32.MinValue); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }
        /// <summary>
        /// Maximum Value.
        /// </summary>
        public int MaxValue
        {
            get { return (int)GetValue(PARAMETER_MAX_VALUE, Int32.MaxValue); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }
    }
}
