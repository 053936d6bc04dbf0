/*
 * Double-valued property limited either by a minimum, a maximum and an optional resolution, or by
 * an explicit value list. Harmonize merges these limits with another double member so that both
 * sides agree. GetCheckedValue turns input into a double that satisfies the limits, or writes the
 * reason for rejecting it into errorDescription.
 */
using System;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model.Properties;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginPropertyDouble : PluginProperty
    {
        public const string PARAMETER_MIN_VALUE = "minValue";
        public const string PARAMETER_MAX_VALUE = "maxValue";
        public const string PARAMETER_RESOLUTION = "resolution";

        public override PluginMemberValueType MemberValueType
        {
            get { return PluginMemberValueType.DOUBLE; }
        }

        public override object InitValue
        {
            get
            {
                // With no init value stored, the property starts at MinValue, which itself
                // defaults to Double.MinValue.
                return (double)GetValue(PluginPropertyDouble.PARAMETER_INIT_VALUE, MinValue);
            }
            set
            {
                double initValue;
                // Input that does not parse as a double is ignored, and the previous init value
                // stays.
                if (double.TryParse(value.ToString(), out initValue))
                    ChangeValue(PluginPropertyDouble.PARAMETER_INIT_VALUE, initValue);
            }
        }

        public override bool Harmonize(PluginMember PluginMember, IPluginNodeIPEmotion malNode)
        {
            // PluginMember is the other member, and the cast below requires it to be a
            // PluginPropertyDouble.
            if (!base.Harmonize(PluginMember, malNode))
                return false;

            PluginPropertyDouble targetPluginMember = (PluginPropertyDouble)PluginMember;
            if (targetPluginMember.ValueList == null)
            {
                if (this.ValueList == null)
                {
                    // When neither side has a list, the target's range is narrowed to the overlap.
                    // For example, target 0..100 against this 10..50 leaves the target at 10..50
                    // and returns true, while ranges that do not overlap return false.
                    if (targetPluginMember.MinValue < this.MinValue)
                        targetPluginMember.MinValue = this.MinValue;
                    if (targetPluginMember.MaxValue > this.MaxValue)
                        targetPluginMember.MaxValue = this.MaxValue;

                    return targetPluginMember.MinValue <= targetPluginMember.MaxValue;
                }
                else
                {
                    // When only this side has a list, entries outside the target's range are
                    // dropped. The loop runs backwards so that RemoveAt does not shift entries
                    // still to be visited.
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        Double value = (double)((PluginValue)ValueList.ChildList[i]).Value;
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
                    // filled with those target entries that lie within this member's range.
                    this.childList.Add(new PluginValueList());
                    foreach (PluginValue lValue in targetPluginMember.ValueList)
                    {
                        Double dblValue = (double)(lValue.Value);
                        if (dblValue >= this.MinValue && dblValue <= this.MaxValue)
                            this.ValueList.AddChild(lValue);
                    }
                }
                else
                {
                    // When both sides have lists, this member keeps only the entries that
                    // FindValue locates in the target's list, which compares values by their text.
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        if (targetPluginMember.ValueList.FindValue((PluginValue)ValueList.ChildList[i]) == null)
                            ValueList.ChildList.RemoveAt(i);
                    }
                }

            }

            // All three list cases end here, and harmonizing fails when no allowed value remains.
            return ValueList.ChildList.Count > 0;
        }

        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            double readValue;

            if (!Double.TryParse(value.ToString(), out readValue))
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }

            if (this.ValueList != null)
            {
                foreach (PluginValue pValue in this.ValueList)
                {
                    if (readValue == (double)(pValue.Value))
                        return readValue;
                }
                // If no entry is exactly equal, ConvertTool.CheckFloat is tried with 0.1 against
                // each entry. A hit returns the list's stored value instead of the typed one.
                foreach (PluginValue pValue in this.ValueList)
                {
                    if (ConvertTool.CheckFloat(readValue, (double)pValue.Value, 0.1))
                        return pValue.Value;
                }
                errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            if (readValue < this.MinValue || readValue > this.MaxValue)
            {
                errorDescription = String.Format(Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue);
                return null;
            }

            if (this.Resolution > 0.0)
            {
                // The input must lie within 0.001 of a whole multiple of Resolution. With a
                // resolution of 0.5, 2.5 passes, but 2.3 leaves a remainder of -0.2 and is
                // rejected.
                if (Math.Abs(Math.IEEERemainder(readValue, this.Resolution)) > 0.001)
                {
                    errorDescription = String.Format(Resources.VALUE_RESOLUTION, this.Resolution);
                    return null;
                }
                // Snaps the accepted value onto the resolution grid: 2.5 / 0.5 rounds to 5, passes
                // through float, and 5 * 0.5 gives 2.5 again.
                readValue = (float)Math.Round(readValue / this.Resolution);
                readValue *= this.Resolution;
            }

            return readValue;
        }

        /// <summary>
        /// Minimum Value.
        /// </summary>
        public double MinValue
        {
            get { return (double)GetValue(PluginPropertyDouble.PARAMETER_MIN_VALUE, Double.MinValue); }
            set { ChangeValue(PluginPropertyDouble.PARAMETER_MIN_VALUE, value); }
        }
        /// <summary>
        /// Maximum Value.
        /// </summary>
        public double MaxValue
        {
            get { return (double)GetValue(PluginPropertyDouble.PARAMETER_MAX_VALUE, Double.MaxValue); }
            set { ChangeValue(PluginPropertyDouble.PARAMETER_MAX_VALUE, value); }
        }
        /// <summary>
        /// Resolution
        /// </summary>
        public double Resolution
        {
            // The default of zero turns off both the resolution check and the snapping.
            get { return (double)GetValue(PluginPropertyDouble.PARAMETER_RESOLUTION, 0.0); }
            set { ChangeValue(PluginPropertyDouble.PARAMETER_RESOLUTION, value); }
        }
    }
}
