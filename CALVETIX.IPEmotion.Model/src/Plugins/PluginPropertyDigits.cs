/*
 * Digit-count selector offered as an enumeration. The constructor fills the value list with an
 * automatic entry of -1 and the digits 0 to 9. GetCheckedValue accepts only those values or the
 * automatic caption text, and GetDisplayValue maps a value back to its caption.
 */
using System;
using CALVETIX.IPEmotion.Model.Properties;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginPropertyDigits : PluginPropertyInt32
    {
        public PluginPropertyDigits()
        {
            PluginValueList valueList = this.ValueList;
            // Reuses an existing value list if one is present, so the entries are appended to it
            // rather than put into a second list.
            if (valueList == null)
            {
                valueList = new PluginValueList();
                this.AddChild(valueList);
            }
            valueList.ChildList.Add(new PluginValue(-1, Resources.AUTOMATICALLY));
            for (int nCounter = 0; nCounter < 10; nCounter++)
                valueList.ChildList.Add(new PluginValue(nCounter, nCounter.ToString()));
        }

        public override PluginMemberValueType MemberValueType
        {
            get { return PluginMemberValueType.ENUM; }
        }

        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            int readValue;

            if (!int.TryParse(value.ToString(), out readValue))
            {
                // Text that is not a number but equals the automatic caption maps to -1. For
                // example, "5" returns 5, while "12" parses but is not in the list, so the result
                // is null with a not-available message.
                if (string.Compare(value.ToString(), Resources.AUTOMATICALLY) == 0)
                    return -1;
                return null;
            }

            if (this.ValueList != null)
            {
                foreach (PluginValue pValue in this.ValueList)
                {
                    Int32 intValue = (int)(pValue.Value);
                    if (readValue == intValue)
                        return readValue;
                }
                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }
            return null;
        }

        public override string GetDisplayValue(object value)
        {
            if (this.ValueList == null)
                return string.Empty;

            foreach (PluginValue pValue in this.ValueList)
                if (value.ToString() == pValue.Value.ToString())
                    return pValue.Caption;

            return string.Empty;
        }

        public override string GetDisplayValue(PluginValue value)
        {
            return value.Caption;
        }
    }
}
