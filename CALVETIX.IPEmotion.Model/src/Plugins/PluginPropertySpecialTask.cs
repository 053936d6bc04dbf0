/*
 * Enumeration property listing the SpecialTask values. The constructor adds one entry per enum
 * member, stored as its int with the name from GetTaskName as caption. Display values are looked
 * up by caption.
 */
using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginPropertySpecialTask : PluginPropertyEnum
    {
        public PluginPropertySpecialTask()
        {
            // Reuses an existing value list, so the entries join it rather than a second list.
            PluginValueList valueList = this.ValueList;
            if (valueList == null)
            {
                valueList = new PluginValueList();
                this.AddChild(valueList);
            }
            Array values = System.Enum.GetValues(typeof(SpecialTask));
            foreach (SpecialTask value in values)
                valueList.ChildList.Add(new PluginValue((int)value, value.GetTaskName()));
        }

        public override PluginMemberValueType MemberValueType
        {
            get { return PluginMemberValueType.ENUM; }
        }

        public override string GetDisplayValue(object value)
        {
            if (this.ValueList == null)
                return String.Empty;

            // Matching is by text, and values that match nothing give an empty string.
            foreach (PluginValue pValue in this.ValueList)
                if (value.ToString() == pValue.Value.ToString())
                    return pValue.Caption;

            return String.Empty;
        }

        public override string GetDisplayValue(PluginValue value)
        {
            return value.Caption;
        }
    }
}
