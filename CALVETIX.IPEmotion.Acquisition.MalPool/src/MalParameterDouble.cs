/*
 * Holds a double-valued MAL parameter whose allowed input is either an explicit value list or an
 * inclusive MinValue..MaxValue range with an optional Resolution step. Every setting is read and
 * written through GetValue/ChangeValue under the string keys declared here, and the unset defaults
 * are double.MinValue, double.MaxValue and 0. Harmonize narrows this member's constraints in place
 * so they also fit another member's. GetCheckedValue turns user input into a double, or sets
 * errorDescription and returns null.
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
    /// Double-Parameter
    /// </summary>
    public class MalParameterDouble: MalParameter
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
            get { return MalParameterType.DOUBLE; }
        }

        /// <summary>
        /// Init Value
        /// </summary>
        public override object InitValue
        {
            // With no stored init value the getter falls back to MinValue, so an unconfigured
            // parameter starts at its lower bound, which is double.MinValue when no minimum is set
            // either.
            get { return (double)GetValue(PARAMETER_INIT_VALUE, MinValue); }
            set
            {
                double val;
                // Input that does not parse as a double is ignored, and the previous init value
                // stays.
                if (double.TryParse(value.ToString(), out val))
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

            // The caller must pass a MalParameterDouble; any other member type makes this cast
            // throw.
            MalParameterDouble doubleMember = (MalParameterDouble)malMember;
            if (doubleMember.ValueList == null)
            {
                if (ValueList == null)
                {
                    // This member's range is narrowed to the intersection of both ranges,
                    // e.g. [0,100] with [10,50] gives [10,50].
                    if (MinValue < doubleMember.MinValue)
                        MinValue = doubleMember.MinValue;
                    if (MaxValue > doubleMember.MaxValue)
                        MaxValue = doubleMember.MaxValue;
                    // Fails when the ranges do not overlap, e.g. [0,10] with [20,30] leaves Min 20
                    // above Max 10; the narrowed limits stay written either way.
                    return MinValue <= MaxValue;
                }
                else
                {
                    // This member has a list and the other has a range, so list entries outside
                    // the other's range are dropped, e.g. {5, 50, 150} against [0,100] leaves {5,
                    // 50}. Walking backwards keeps RemoveAt from shifting entries not yet visited.
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                    {
                        double val = (double)((MalValue)ValueList.ChildList[i]).Value;
                        if (val < doubleMember.MinValue || val > doubleMember.MaxValue)
                            ValueList.ChildList.RemoveAt(i);
                    }
                }
            }
            else
            {
                // The other member has a list and this one has a range. A new list is added to
                // childList and filled with the other's values that lie inside this range, and the
                // following lines rely on ValueList returning that new list.
                if (ValueList == null)
                {
                    childList.Add(new MalValueList());
                    double dValue;
                    foreach (MalValue value in doubleMember.ValueList)
                    {
                        dValue = (double)value.Value;
                        if (dValue >= MinValue && dValue <= MaxValue)
                            ValueList.AddChild(value);
                    }
                }
                else
                {
                    // Both have lists, so only the values that FindValue also locates in the other
                    // list remain, giving their intersection.
                    for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
                        if (doubleMember.ValueList.FindValue((MalValue)ValueList.ChildList[i]) == null)
                            ValueList.ChildList.RemoveAt(i);
                }
            }
            // Each list branch ends here and succeeds only when at least one allowed value is
            // left.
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
            double dval;
            // When the plain ToString text fails to parse, the value's G17 text is tried; the
            // input is rejected only if both attempts fail.
            if (!double.TryParse(value.ToString(), out dval) && !double.TryParse(string.Format("{0:G17}", value), out dval))
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }

            // With a value list, range and resolution are not checked. An exact match returns the
            // parsed value; otherwise the first entry that ConvertTool.CheckFloat accepts with 0.1
            // returns that entry's stored value instead of the input.
            if (ValueList != null)
            {
                foreach (MalValue val in ValueList)
                    if (dval == (double)val.Value)
                        return dval;
                foreach (MalValue val in ValueList)
                    if (ConvertTool.CheckFloat(dval, (double)val.Value, 0.1))
                        return val.Value;
                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            if (dval < MinValue || dval > MaxValue)
            {
                errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
                return null;
            }

            // A Resolution of 0 or less skips the step check. IEEERemainder gives the signed
            // distance to the nearest multiple, e.g. 2.3 with step 0.5 gives 2.3 - 2.5 = -0.2,
            // which is rejected because 0.2 exceeds 0.001.
            if (Resolution > 0d)
            {
                // Auf Mulptipel der kleinsten Einheit prüfen
                if (Math.Abs(Math.IEEERemainder(dval, Resolution)) > 0.001)
                {
                    errorDescription = string.Format(Resources.VALUE_RESOLUTION, Resolution);
                    return null;
                }
                // Accepted input is snapped to the exact multiple, e.g. 2.5004 with step 0.5:
                // 5.0008 rounds to 5, giving 2.5.
                dval = Math.Round(dval / Resolution);
                dval *= Resolution;
            }

            return dval;
        }

        /// <summary>
        /// Minimaler Wert
        /// </summary>
        public double MinValue
        {
            get { return (double)GetValue(PARAMETER_MIN_VALUE, double.MinValue); }
            set { ChangeValue(PARAMETER_MIN_VALUE, value); }
        }

        /// <summary>
        /// Maximaler Wert
        /// </summary>
        public double MaxValue
        {
            get { return (double)GetValue(PARAMETER_MAX_VALUE, double.MaxValue); }
            set { ChangeValue(PARAMETER_MAX_VALUE, value); }
        }

        /// <summary>
        /// Die kleinste Auflösung
        /// </summary>
        public double Resolution
        {
            get { return (double)GetValue(PARAMETER_RESOLUTION, 0d); }
            set { ChangeValue(PARAMETER_RESOLUTION, value); }
        }

        #endregion public urs functions
    }
}
