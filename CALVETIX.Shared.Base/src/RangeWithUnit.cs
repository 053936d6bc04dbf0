/*
 * Holds a numeric range as two ValueWithUnit ends plus a flag for ranges written with a leading
 * '±'. A range is built from numbers with a unit, from another range, or from parsed text.
 * ToString, FormatValue and ToString(bool) render it as 'min … max' in display, formatted or user
 * units. CompareTo sorts by unit type, then unipolar before bipolar, then by maximum and minimum.
 * RangeWithPreferredUnit reuses the stored ends but prints both in one fixed unit.
 */
using CALVETIX.Shared.Types;
using System;

namespace CALVETIX.Shared.Base
{
	public class RangeWithUnit : IComparable

	{
		private ValueWithUnit minValue;
		private ValueWithUnit maxValue;
		private readonly bool symetricRange;

		/// <summary>
		/// Copy constructor: builds new ValueWithUnit ends from the source's ends and keeps its
		/// symmetric flag.
		/// </summary>
		public RangeWithUnit(RangeWithUnit val)
		{
			this.minValue = new ValueWithUnit(val.minValue);
			this.maxValue = new ValueWithUnit(val.maxValue);
			this.symetricRange = val.symetricRange;
		}

		/// <summary>
		/// Constructors without a symmetric argument leave the flag false.
		/// </summary>
		public RangeWithUnit(Double min, Double max, string unit)
		{
			this.minValue = new ValueWithUnit(min, unit);
			this.maxValue = new ValueWithUnit(max, unit);
		}

		public RangeWithUnit(Double min, Double max, PhysicalDimensionTypes unitType)
		{
			this.minValue = new ValueWithUnit(min, unitType);
			this.maxValue = new ValueWithUnit(max, unitType);
		}

		public RangeWithUnit(Double min, Double max, PhysicalDimensionTypes unitType, UInt16 unitSubType)
		{
			this.minValue = new ValueWithUnit(min, unitType, unitSubType);
			this.maxValue = new ValueWithUnit(max, unitType, unitSubType);
		}

		public RangeWithUnit(Double min, Double max, string unit, bool symetric)
		{
			this.minValue = new ValueWithUnit(min, unit);
			this.maxValue = new ValueWithUnit(max, unit);
			this.symetricRange = symetric;
		}

		public RangeWithUnit(Double min, Double max, PhysicalDimensionTypes unitType, UInt16 unitSubType, bool symetric)
		{
			this.minValue = new ValueWithUnit(min, unitType, unitSubType);
			this.maxValue = new ValueWithUnit(max, unitType, unitSubType);
			this.symetricRange = symetric;
		}

		/// <summary>
		/// Text up to and including '±' is dropped, and its presence marks the range symmetric; the
		/// rest is split on '…'. Example: '±5' gives one part, so min and max are both built from
		/// '5'. '0…10' gives min 0 and max 10, and any third part is ignored.
		/// </summary>
		public RangeWithUnit(String range, PhysicalDimensionTypes unitType)
		{
			range.Trim();
			int idx = range.IndexOf('±');
			symetricRange = idx >= 0;
			if (idx >= 0)
				range = range.Remove(0, idx + 1);
			range.Trim();
			char[] delimiters = new char[1] { '…' };
			string[] RangeValues = range.Split(delimiters,
				 StringSplitOptions.RemoveEmptyEntries);
			if (RangeValues.Length == 1)
			{
				this.minValue = this.maxValue = new ValueWithUnit(RangeValues[0], unitType);

			}
			else
			{
				minValue = new ValueWithUnit(RangeValues[0], unitType);
				maxValue = new ValueWithUnit(RangeValues[1], unitType);
			}
		}

		public ValueWithUnit MinValue
		{
			get
			{
				return minValue;
			}
			set
			{
				// While the current minimum has no known unit, the maximum takes the new value's
				// unit string, so both ends keep one unit.
				if (minValue.UnitType == PhysicalDimensionTypes.UNKNOWN)
					maxValue.UnitString = value.UnitString;
				minValue = value;
			}
		}

		public ValueWithUnit MaxValue
		{
			get
			{
				return maxValue;
			}
			set
			{
				// Mirror of the MinValue setter: a maximum with no known unit passes the new unit
				// string to the minimum.
				if (maxValue.UnitType == PhysicalDimensionTypes.UNKNOWN)
					minValue.UnitString = value.UnitString;
				maxValue = value;
			}
		}

		public bool IsSymetric
		{
			get { return symetricRange; }
		}

		/// <summary>
		/// Both the dimension and its name come from the minimum end only.
		/// </summary>
		public PhysicalDimensionTypes PhysicalDimension
		{
			get { return minValue.UnitType; }
		}

		public string PhysicalDimensionName
		{
			get { return UnitConverter.PhysicalDimensionName(minValue.UnitType); }
		}

		public override String ToString()
		{
			// A single-point range prints as one value, with '± ' in front when symmetric.
			if (minValue.Value == maxValue.Value)
				return (symetricRange ? "± " : string.Empty) + minValue.ToString();
			Double minDisplayValue = minValue.DisplayValue;
			// A zero display value keeps the base unit string instead of the display unit string.
			string minDisplayUnit = (minDisplayValue == 0.0) ? minValue.UnitString : minValue.DisplayUnitString;
			string minPart = String.Format("{0}{1}", minDisplayValue, string.IsNullOrEmpty(minDisplayUnit) ? "" : " " + minDisplayUnit);
			Double maxDisplayValue = maxValue.DisplayValue;
			string maxDisplayUnit = (maxDisplayValue == 0.0) ? maxValue.UnitString : maxValue.DisplayUnitString;
			// When both ends are NaN, only the minimum part is returned.
			if (Double.IsNaN(minDisplayValue) && Double.IsNaN(maxDisplayValue))
				return minPart;
			string maxPart = String.Format("{0}{1}", maxDisplayValue, string.IsNullOrEmpty(maxDisplayUnit) ? "" : " " + maxDisplayUnit);
			// Any leading '+' on the maximum is dropped and added back only when the range crosses
			// zero. Example: display values -5 and 5 with unit V give '-5 V … +5 V', while 1 and 5
			// give '1 V … 5 V'.
			if (maxPart.StartsWith("+"))
				maxPart = maxPart.Remove(0, 1);
			return (symetricRange ? "± " : string.Empty) + minPart + " … " +
				((minDisplayValue < 0.0 && maxDisplayValue > 0.0) ? "+" : string.Empty) + maxPart;
		}

		/// <summary>
		/// numberFormat is a composite format string such as '{0:F2}' and is applied to each
		/// display value. In the single-point case it formats the minimum ValueWithUnit object
		/// itself.
		/// </summary>
		public string FormatValue(string numberFormat)
		{
			if (minValue.Value == maxValue.Value)
				return (symetricRange ? "± " : string.Empty) + String.Format(numberFormat, minValue);
			var minDisplayValue = minValue.DisplayValue;
			string minDisplayUnit = (minDisplayValue == 0.0) ? minValue.UnitString : minValue.DisplayUnitString;
			string minPart = String.Format(numberFormat, minDisplayValue) +
				(string.IsNullOrEmpty(minDisplayUnit) ? "" : " " + minDisplayUnit);
			var maxDisplayValue = maxValue.DisplayValue;
			string maxDisplayUnit = (maxDisplayValue == 0.0) ? maxValue.UnitString : maxValue.DisplayUnitString;
			string maxPart = String.Format(numberFormat, maxDisplayValue) +
				(string.IsNullOrEmpty(maxDisplayUnit) ? "" : " " + maxDisplayUnit);
			return (symetricRange ? "± " : string.Empty) + minPart + " … " +
				((minDisplayValue < 0.0 && maxDisplayValue > 0.0) ? "+" : string.Empty) + maxPart;
		}


		/// <summary>
		/// Falls back to ToString when user units are not wanted or the dimension is unknown.
		/// Otherwise each end is converted to the dimension's user unit and rendered by a new
		/// ValueWithUnit in that unit.
		/// </summary>
		public string ToString(bool asUserUnit)
		{
			if (!asUserUnit ||
					PhysicalDimension == PhysicalDimensionTypes.UNKNOWN)
				return ToString();
			UInt16 userUnit = UnitConverter.UserUnit(PhysicalDimension);
			ValueWithUnit minUser = new ValueWithUnit(minValue.UserUnitValue, PhysicalDimension, userUnit);
			string minDisplayUser = minUser.ToString();
			if (minValue.Value == maxValue.Value)
				return (symetricRange ? "± " : string.Empty) + minDisplayUser;
			ValueWithUnit maxUser = new ValueWithUnit(maxValue.UserUnitValue, PhysicalDimension, userUnit);
			string maxDisplayUser = maxUser.ToString();
			return (symetricRange ? "± " : string.Empty) + minDisplayUser + " … " +
				((minUser.UserUnitValue < 0.0 && maxUser.UserUnitValue > 0.0) ? "+" : string.Empty) + maxDisplayUser;
		}

		/// <summary>
		/// Symmetric ranges count as bipolar. Otherwise both ends must be non-zero and of opposite
		/// sign. Example: -1…1 is bipolar, while 0…5 and ranges with a NaN end are not.
		/// </summary>
		private bool IsBipolar
		{
			get
			{
				if (symetricRange)
					return true;
				if (Double.IsNaN(minValue.Value) || Double.IsNaN(maxValue.Value))
					return false;
				int minSign = Math.Sign(minValue.Value);
				int maxSign = Math.Sign(maxValue.Value);
				if (minSign == 0 || maxSign == 0)
					return false;
				return minSign != maxSign;
			}
		}

		/// <summary>
		/// Returns 1 for objects that are not ranges. Otherwise it orders by unit type, then
		/// unipolar before bipolar, then by maximum, with the minimum breaking ties. Example: with
		/// the same unit, 0…5 sorts before 0…10, and 0…10 sorts before -10…10 because the latter is
		/// bipolar.
		/// </summary>
		public int CompareTo(object secondVal)
		{
			if (!(secondVal is RangeWithUnit))
				return 1;
			RangeWithUnit secondValue = (RangeWithUnit)secondVal;
			if (MinValue.UnitType != secondValue.MinValue.UnitType)
				return (MinValue.UnitType < secondValue.MinValue.UnitType) ? -1 : 1;
			else
			if (IsBipolar != secondValue.IsBipolar)
				return IsBipolar ? 1 : -1;
			else
			if (MaxValue.Value == secondValue.MaxValue.Value)
				if (MinValue.Value != secondValue.MinValue.Value)
					return (MinValue.Value < secondValue.MinValue.Value) ? -1 : 1;
				else
					return 0;
			else
			if (MaxValue.Value < secondValue.MaxValue.Value)
				return -1;
			return 1;
		}
	}

	public class RangeWithPreferredUnit : RangeWithUnit
	{
		/// <summary>
		/// Unit name passed to ValueAs for both ends when printing.
		/// </summary>
		private readonly string preferredUnit;

		public RangeWithPreferredUnit(RangeWithUnit val, string unit)
			: base(val)
		{
			preferredUnit = unit;
		}

		public override String ToString()
		{
			if (MinValue.Value == MaxValue.Value)
			{
				if (string.IsNullOrEmpty(preferredUnit))
					return (IsSymetric ? "± " : string.Empty) + MinValue.ValueAs(preferredUnit);
				return (IsSymetric ? "± " : string.Empty) + MinValue.ValueAs(preferredUnit).ToString() + " " + preferredUnit;
			}
			// Both ends are converted to preferredUnit and printed with that unit appended. It
			// uses the same '± ' prefix and '+' rule as the base ToString.
			Double minValue = MinValue.ValueAs(preferredUnit);
			string minUnit = preferredUnit;
			string minPart = String.Format("{0}{1}", minValue, string.IsNullOrEmpty(minUnit) ? "" : " " + minUnit);
			Double maxValue = MaxValue.ValueAs(preferredUnit);
			string maxUnit = preferredUnit;
			string maxPart = String.Format("{0}{1}", maxValue, string.IsNullOrEmpty(maxUnit) ? "" : " " + maxUnit);
			return (IsSymetric ? "± " : string.Empty) + minPart + " … " +
				((minValue < 0.0 && maxValue > 0.0) ? "+" : string.Empty) + maxPart;
		}
	}
}
