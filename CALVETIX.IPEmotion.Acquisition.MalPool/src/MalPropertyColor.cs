/*
 * Color-valued property built on the Int32 property. A value may arrive either as a System.Drawing
 * Color or as an int ARGB code, and each member converts it to a Color before storing, checking or
 * displaying it. InitValue and GetCheckedValue use the same int-to-Color conversion. When a value
 * list exists, only colors equal to one of its entries are accepted.
 */
using System;
using System.Drawing;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public class MalPropertyColor : MalPropertyInt32
    {
        /// <summary>
        /// InitValue returns this whenever the stored init value is neither a Color nor an int, and
        /// it is also the default when no init value is stored.
        /// </summary>
        static Color FallbackColor = Color.Pink;

        public MalMemberValueType MemberValueType
        {
            get { return MalMemberValueType.COLOR; }
        }

        public override object InitValue
        {
            get
            {
                object value = GetValue(PARAMETER_INIT_VALUE, FallbackColor);
                if (value is Color)
                    return (Color)value;
                else if (value is Int32)
                    return Color.FromArgb((int)value);
                else
                    return FallbackColor;
            }
            set
            {
                // An int is stored as the Color built from its ARGB bits, so the getter later
                // finds a Color; any other value is stored unchanged.
                if (value is Int32)
                    ChangeValue(PARAMETER_INIT_VALUE, Color.FromArgb((int)value));
                else
                    ChangeValue(PARAMETER_INIT_VALUE, value);
            }
        }

        public override bool Harmonize(MalMember PluginMember, IMalNodeIPEmotion malNode)
        {
            if (!base.Harmonize(PluginMember, malNode))
                return false;

            MalPropertyColor targetPluginMember = (MalPropertyColor)PluginMember;
            return true;
        }
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            Color readValue;
            if (value is Int32)
                readValue = Color.FromArgb((int)value);
            else if (value is Color)
                readValue = (Color)value;
            else
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }
            if (this.ValueList != null)
            {
                foreach (MalValue pValue in this.ValueList)
                {
                    // Each list entry is cast to Color, so every entry's Value must hold a Color;
                    // an int entry would make the cast throw.
                    if (readValue == (Color)pValue.Value)
                        return readValue;
                }
                errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }
            return readValue;
        }

        public override string GetDisplayValue(object value)
        {
            if (value is KnownColor)
                return ((KnownColor)value).ToString();
            else if (value is Color)
                return ((Color)value).ToString();

            return base.GetDisplayValue(value);
        }
    }
}
