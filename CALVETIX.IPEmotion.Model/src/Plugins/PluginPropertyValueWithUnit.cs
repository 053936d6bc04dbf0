/*
 * Double property whose input text includes a physical unit. UnitConverter turns input of the
 * configured UnitType into an internal value. That value is then checked against a value list, a
 * range and a resolution, as in the plain double property. Error messages show the limits in
 * display units.
 */
using System;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginPropertyValueWithUnit : PluginPropertyDouble
    {
        public const string PARAMETER_UNIT_TYPE = "unitType";

        public PluginPropertyValueWithUnit()
        {
        }

        public PluginPropertyValueWithUnit(PhysicalDimensionTypes unitType)
        {
            UnitType = unitType;
        }

        public PhysicalDimensionTypes UnitType
        {
            // Stored as an int, and defaults to a dimensionless quantity when none is set.
            get { return (PhysicalDimensionTypes)GetValue(PluginPropertyValueWithUnit.PARAMETER_UNIT_TYPE, PhysicalDimensionTypes.DIMENSIONLESS_QUANTITY); }
            set { ChangeValue(PluginPropertyValueWithUnit.PARAMETER_UNIT_TYPE, (int)value); }
        }

        public override PluginMemberValueType MemberValueType
        {
            get { return PluginMemberValueType.VALUE_WITH_UNIT; }
        }

        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            double internalValue = CALVETIX.Shared.Base.UnitConverter.ScanUnitString(value.ToString(), UnitType);
            // A NaN from ScanUnitString marks input that could not be read.
            if (Double.IsNaN(internalValue))
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }

            if (this.ValueList != null)
            {
                // A list entry matches when it formats to the same display string as the input, so
                // values that are equal at display precision count as equal. The unformatted
                // internal value is what gets returned.
                string strInternalValue = CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString(internalValue, UnitType);
                foreach (PluginValue pValue in this.ValueList)
                    if (strInternalValue == CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString(((double)(pValue.Value)), UnitType))
                        return internalValue;
                errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            if (internalValue < this.MinValue || internalValue > this.MaxValue)
            {
                    errorDescription = String.Format(Resources.VALUE_OUT_OF_RANGE,
                    CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString(this.MinValue, UnitType),
                    CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString(this.MaxValue, UnitType));
                return null;
            }

            if (this.Resolution > 0.0)
            {
                // Same grid check as the base: the value must lie within 0.001 of a multiple of
                // Resolution. It is then snapped by rounding the quotient through float and
                // multiplying back.
                if (Math.Abs(Math.IEEERemainder(internalValue, this.Resolution)) > 0.001)
                {
                    errorDescription = String.Format(Resources.VALUE_RESOLUTION, CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString(this.Resolution, UnitType));
                    return null;
                }
                internalValue = (float)Math.Round(internalValue / this.Resolution);
                internalValue *= this.Resolution;
            }

            return internalValue;
        }

        public override string GetDisplayValue(object value)
        {
            // The value must be a boxed double.
            return (CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString((double)(value), UnitType));
        }
    }
}
