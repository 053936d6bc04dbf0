/*
 * Int32 property presented as an enumeration, whose values are shown by their captions.
 */
using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginPropertyEnum : PluginPropertyInt32
    {
        public override PluginMemberValueType MemberValueType
        {
            get { return PluginMemberValueType.ENUM; }
        }

        public override string GetDisplayValue(object value)
        {
            if (this.ValueList == null)
                return String.Empty;

            // Values match by text, so 3 finds an entry whose Value is 3 or "3"; no match, or no
            // list, yields an empty string.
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
