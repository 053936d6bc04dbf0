/*
 * Holds a float-valued MAL parameter with the same rules as the double parameter: either an
 * explicit value list or an inclusive MinValue..MaxValue range with an optional Resolution step,
 * all stored through GetValue/ChangeValue under the keys declared here. Harmonize narrows this
 * member's constraints in place to fit another member's. GetCheckedValue converts user input to a
 * float, or sets errorDescription and returns null. Input is parsed once from its ToString text,
 * with no second attempt.
 */
using System;
using System.Resources;

using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Floating-Parameter
    /// </summary>
    public class MalParameterFloat : MalParameter
    {
        /// <summary>
        /// Parameter Minimum Value
        /// </summary>
        public const string PARAMETER_MIN_VALUE = "minValue";
        /// <summary>
        /// Parameter Maximum Value
        /// </summary>
        public const string PARAMETER_MAX_VALUE = "maxValue";
        /// <summary>
        /// Parameter Resolution
        /// </summary>
        public const string PARAMETER_RESOLUTION = "resolution";

        #region public properties

        /// <summary>
        /// Parameter Type
        /// </summary>
        public override MalParameterType ParameterType
        {
            get { return MalParameterType.FLOAT; }
        }

        /// <summary>
        /// Init Value
        /// </summary>
        public override object InitValue
        {
            // Without a stored init value the getter returns MinValue, which is float.MinValue
            // when no minimum is set.
            get { return (float)GetValue(PARAMETER_INIT_VALUE, MinValue); }
            set
            {
                float val;
                // Text that does not parse as a float is ignored, and the old init value stays.
                if (float.TryParse(value.ToString(), out val))
                    ChangeValue(PARAMETER_INIT_VALUE, val);
            }
        }

        #endregion public properties

        #region public urs functions

        /// <summary>
        /// Harmonisieren
        /// </summary>
        /// <param name="malMember">Mal Element</param>
        /// <param name="malNode">Mal Node</param>
        /// <returns>Harmonisiert?</returns>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            // Validation must be equal
            if (!base.Harmonize(malMember, malNode)) return false;

            // The cast requires malMember to be a MalParameterFloat.
            MalParameterFloat floatMember = (MalParameterFloat)malMember;
            if (floatMember.ValueList == null)
            {
                if (ValueList == null)
                {
                    // Both are ranges: this member's range is narrowed to the intersection,
                    // e.g. [0,100] against [10,50] becomes [10,50].
                    if (MinValue < floatMember.MinValue)
                        MinValue = floatMember.MinValue;
                    if (MaxValue > floatMember.MaxValue)
                        MaxValue = floatMember.MaxValue;
                    // Non-overlapping ranges, e.g. [0,10] and [20,30], end with Min 20 above Max
                    // 10 and return false; the narrowed limits are kept either way.
                    return MinValue <= MaxValue;
                }
                else
                {
                    // This side has a list and the other a range, so entries outside the other's
                    // range are removed. The loop walks backwards so RemoveAt does not skip
                    // entries.
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        float val = (float)((MalValue)ValueList.ChildList[i]).Value;
                        if (val < floatMember.MinValue || val > floatMember.MaxValue)
                            ValueList.ChildList.RemoveAt(i);
                    }
                }
            }
            else
            {
                // This side has a range and the other a list. A new list is added and filled with
                // the other's values inside this range, turning this member into a list parameter.
                if (ValueList == null)
                {
                    childList.Add(new MalValueList());
                    float value;
                    foreach (MalValue v in floatMember.ValueList)
                    {
                        value = (float)v.Value;
                        if (value >= MinValue && value <= MaxValue)
                            ValueList.AddChild(v);
                    }
                }
                else
                {
                    // Both sides have lists, so only the values that FindValue also finds in the
                    // other list are kept.
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                        if (floatMember.ValueList.FindValue((MalValue)ValueList.ChildList[i]) == null)
                            ValueList.ChildList.RemoveAt(i);
                }
            }
            // The list branches succeed only when at least one value survives.
            return ValueList.ChildList.Count > 0;
        }

        /// <summary>
        /// Wert von out nach in überetragen
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="errorDescription">Error Description</param>
        /// <returns>Wert</returns>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            float fval;
            if (!float.TryParse(value.ToString(), out fval))
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }

            // A value list replaces the range and resolution checks. An exact match returns the
            // parsed float; otherwise the first entry ConvertTool.CheckFloat accepts with 0.1
            // returns that entry's stored value.
            if (ValueList != null)
            {
                foreach (MalValue val in ValueList)
                    if (fval == (float)val.Value)
                        return fval;
                foreach (MalValue val in ValueList)
                    if (ConvertTool.CheckFloat(fval, (float)val.Value, 0.1))
                        return val.Value;
                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            if (fval < MinValue || fval > MaxValue)
            {
                errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
                return null;
            }

            // Math.IEEERemainder works on doubles, so the float values are widened before the
            // 0.001 check. For example, 0.75 with step 0.25 leaves 0 and passes, while 0.8 leaves
            // about 0.05 and fails.
            if (Resolution > 0f)
            {
                // Auf Mulptipel der kleinsten Einheit prüfen
                if (Math.Abs(Math.IEEERemainder(fval, Resolution)) > 0.001)
                {
                    errorDescription = string.Format(Resources.VALUE_RESOLUTION, Resolution);
                    return null;
                }
                // The quotient is rounded as a double and cast back to float before multiplying,
                // so e.g. 0.7504 with step 0.25 snaps to 0.75.
                fval = (float)Math.Round(fval / Resolution);
                fval *= Resolution;
            }

            return fval;
        }

        /// <summary>
        /// Minimaler Wert
        /// </summary>
        public float MinValue
        {
            get { return (float)GetValue(PARAMETER_MIN_VALUE, float.MinValue); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        /// <summary>
        /// Maximaler Wert
        /// </summary>
        public float MaxValue
        {
            get { return (float)GetValue(PARAMETER_MAX_VALUE, float.MaxValue); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }

        /// <summary>
        /// Auflösung der Werte
        /// </summary>
        public float Resolution
        {
            get { return (float)GetValue(PARAMETER_RESOLUTION, 0f); }
            set { ChangeValue(PARAMETER_RESOLUTION, value); }
        }

        #endregion public urs functions
    }
}
