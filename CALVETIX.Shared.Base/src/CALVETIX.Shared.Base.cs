/*
 * Holds a physical quantity as a double in its dimension's base unit, together with a packed type
 * and sub-type unit code, and converts it to and from text and other units through the
 * UnitConverter tables. The constructors and the Unit and UnitString setters resolve a
 * PhysicalDimension and UnitDefinition from those tables and normalize incoming numbers, while
 * DisplayValue, ToString, ValueAs and the formatting members convert back out. A nonzero
 * DisplayVariantFactor can swap in a matching display variant's name and scale. Text is parsed by
 * SplitUnitValue, which relies on the digit and decimal-separator set from ValueWithUnitHelper,
 * and number and unit format strings are kept per sign and recombined whenever either part is set.
 * XmlDocumentWithLineNumber loads an XML file so that the elements it creates record the reader's
 * line and column when they are inserted.
 */
using System;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.Properties;

namespace CALVETIX.Shared.Base
{
    /// <summary>
    /// Instances are mutable: the Value, Unit, UnitString and format setters change them in place.
    /// The arithmetic operators build new instances and leave their operands unchanged.
    /// </summary>
    public class ValueWithUnit : System.IComparable
    {
        /// <summary>
        /// Low 16 bits of the packed Unit code; selects a UnitDefinition within the dimension by
        /// its SubType.
        /// </summary>
        private ushort subType;
        /// <summary>
        /// Resolved from UnitConverter.PhysicalDimensions; null for UNKNOWN or unmatched types, and
        /// every lookup by unit index or sub type depends on it.
        /// </summary>
        private PhysicalDimension physicalDimension;
        /// <summary>
        /// When null, Factor is 1, Offset is 0 and display falls back to the raw number and
        /// unitString.
        /// </summary>
        private UnitDefinition unit;
        /// <summary>
        /// When nonzero and within a relative 1e-7 of a display variant's factor, display divides
        /// the base value by this factor and uses the variant's name instead of the unit's own
        /// scaling.
        /// </summary>
        public double DisplayVariantFactor { get; set; }
        /// <summary>
        /// Holds the base-unit value once a unit is resolved; NaN until something sets it.
        /// </summary>
        private double normalizedValue = Double.NaN;
        private string unitString = String.Empty;
        /// <summary>
        /// High 16 bits of the packed Unit code; stays UNKNOWN until a type is given or resolved.
        /// </summary>
        private PhysicalDimensionTypes type = PhysicalDimensionTypes.UNKNOWN;
        /// <summary>
        /// Number-only composite format, where index 0 is the value; G9 keeps up to nine
        /// significant digits, so 1/3 prints as 0.333333333.
        /// </summary>
        private string positiveFormat = "{0:G9}";
        private string negativeFormat = "{0:G9}";
        private string zeroFormat = "{0:G9}";
        /// <summary>
        /// Unit part appended after the number format; index 1 is the unit name.
        /// </summary>
        private string positiveUnitFormat = " {1}";
        private string negativeUnitFormat = " {1}";
        private string zeroUnitFormat = " {1}";
        /// <summary>
        /// Always the number format plus the unit format for the same sign; every format setter
        /// rebuilds it so the two parts stay in step.
        /// </summary>
        private string positiveFormatWithUnit = "{0:G9} {1}";
        private string negativeFormatWithUnit = "{0:G9} {1}";
        private string zeroFormatWithUnit = "{0:G9} {1}";
        /// <summary>
        /// Literal text before the first brace of the number format; ExtractValue strips it before
        /// parsing.
        /// </summary>
        private string positiveFormatPrefix = String.Empty;
        private string negativeFormatPrefix = String.Empty;
        private string zeroFormatPrefix = String.Empty;
        /// <summary>
        /// Copies every field except DisplayVariantFactor, which starts at 0 in the copy, so
        /// display variants stay off until it is set again.
        /// </summary>
        public ValueWithUnit(ValueWithUnit val)
        {
            this.normalizedValue = val.normalizedValue;
            this.unitString = val.unitString;
            this.type = val.type;
            this.subType = val.subType;
            this.physicalDimension = val.physicalDimension;
            this.unit = val.unit;
            this.positiveFormat = val.positiveFormat;
            this.negativeFormat = val.negativeFormat;
            this.zeroFormat = val.zeroFormat;
            this.positiveUnitFormat = val.positiveUnitFormat;
            this.negativeUnitFormat = val.negativeUnitFormat;
            this.zeroUnitFormat = val.zeroUnitFormat;
            this.positiveFormatWithUnit = val.positiveFormatWithUnit;
            this.negativeFormatWithUnit = val.negativeFormatWithUnit;
            this.zeroFormatWithUnit = val.zeroFormatWithUnit;
            this.positiveFormatPrefix = val.positiveFormatPrefix;
            this.negativeFormatPrefix = val.negativeFormatPrefix;
            this.zeroFormatPrefix = val.zeroFormatPrefix;
        }
        /// <summary>
        /// Takes a value in the unit given by type and sub type and stores it in the base unit.
        /// Unknown, Undefined and NONE (no unit, as a value parsed without unit gets) keep the value
        /// unchanged. Any other type must resolve to a known unit, or an ApplicationException is thrown.
        /// </summary>
        public ValueWithUnit(double val, PhysicalDimensionTypes unitType, ushort unitSubType)
        {
            this.normalizedValue = Double.NaN;
            this.unitString = String.Empty;
            this.type = PhysicalDimensionTypes.UNKNOWN;
            this.positiveFormat = "{0:G9}";
            this.negativeFormat = "{0:G9}";
            this.zeroFormat = "{0:G9}";
            this.positiveUnitFormat = " {1}";
            this.negativeUnitFormat = " {1}";
            this.zeroUnitFormat = " {1}";
            this.positiveFormatWithUnit = "{0:G9} {1}";
            this.negativeFormatWithUnit = "{0:G9} {1}";
            this.zeroFormatWithUnit = "{0:G9} {1}";
            this.positiveFormatPrefix = String.Empty;
            this.negativeFormatPrefix = String.Empty;
            this.zeroFormatPrefix = String.Empty;
            // The raw number is stored first so the special types keep it unchanged and
            // NormalizeValue can read it for the others.
            this.normalizedValue = val;
            if (unitType == Types.PhysicalDimensionTypes.UNKNOWN
            || unitType == Types.PhysicalDimensionTypes.Undefined
            || unitType == Types.PhysicalDimensionTypes.NONE)
            {
                this.type = unitType;
                this.subType = unitSubType;
            }
            else
            {
                // Packs the type into the high 16 bits and the sub type into the low ones. The
                // setter leaves unit null when that sub type is not in the table, which is the
                // case the throw below reports.
                this.Unit = ((System.UInt32)((System.UInt16)unitType) << 16)
                 + unitSubType;
                if ((this.unit != null))
                {
                    // Example: a unit with factor 1000 and offset 0 turns 2.5 into 2500; for an
                    // inverse unit the result is 1/2500 instead.
                    this.normalizedValue = this.NormalizeValue(this.normalizedValue);
                }
                else
                {
                    throw new System.ApplicationException(
                    Resources.ERROR_UNITCONVERSION_UNIT_UNKNOWN);
                }
            }
        }
        /// <summary>
        /// Sub type 0 is used, so the number is read in the dimension's unit whose SubType is 0.
        /// </summary>
        public ValueWithUnit(double val, PhysicalDimensionTypes unitType) : 
        this(val, unitType, 0)
        {
        }
        /// <summary>
        /// The argument order differs from the overload above; here the number is read in the sub
        /// type that UnitConverter.UserUnit reports for the dimension.
        /// </summary>
        public ValueWithUnit(PhysicalDimensionTypes unitType, double val) : 
        this(val, unitType, UnitConverter.UserUnit(unitType))
        {
        }
        /// <summary>
        /// Searches all dimensions for the unit text; when nothing matches, pindex is negative and
        /// the number is stored as given.
        /// </summary>
        public ValueWithUnit(double val, string unitStr)
        {
            this.normalizedValue = val;
            this.unitString = unitStr;
            System.Double imageFactor;
            System.Int32 pindex;
            // FindUnitWithPraefix may rewrite unitString through ref; the Unit setter then
            // replaces it with the resolved unit's name for any type other than UNKNOWN.
            this.Unit = UnitConverter.FindUnitWithPraefix(ref this.unitString, out imageFactor, out pindex);
            if ((pindex >= 0))
            {
                // The image factor scales the number before the unit's factor and offset apply;
                // for example, 12.5 with image factor 0.001 and a unit of factor 1 and offset 0
                // gives 0.0125.
                this.normalizedValue = this.NormalizeValue(
                imageFactor*this.normalizedValue, pindex);
            }
        }
        /// <summary>
        /// Parses text such as "12.5 mV" for an expected dimension. Undefined and NONE accept only a bare
        /// number. Unknown looks the unit up across all dimensions. Any other type requires the
        /// unit to belong to that dimension and throws if it does not.
        /// </summary>
        public ValueWithUnit(string text, PhysicalDimensionTypes dimType, ushort unitSubType)
        {
            // The type is set before parsing so that the Undefined and NONE early return keeps the
            // requested type along with the raw number.
            this.type = dimType;
            this.subType = 0;
            this.normalizedValue = Double.NaN;
            // Fails when no leading number can be read, for example for text that contains no
            // digit.
            if (!ValueWithUnit.SplitUnitValue(text, out this.normalizedValue, out this.unitString))
            {
                throw new System.ApplicationException(
                Resources.ERROR_UNITCONVERSION_NUMERIC_VALUE_INVALID);
            }
            // A dimensionless value or one without unit must not carry a unit suffix.
            if (dimType == Types.PhysicalDimensionTypes.Undefined || dimType == Types.PhysicalDimensionTypes.NONE)
            {
                if (this.unitString != string.Empty)
                {
                    throw new System.ApplicationException(
                    Resources.ERROR_UNITCONVERSION_NUMERIC_VALUE_INVALID);
                }
                return;
            }
            // For a fixed dimension, only that dimension's table is searched, and a unit from any
            // other dimension is an error.
            if (dimType != Types.PhysicalDimensionTypes.UNKNOWN)
            {
                System.Double imageFactor;
                foreach (CALVETIX.Shared.Base.PhysicalDimension dim in UnitConverter.PhysicalDimensions)
                {
                    if (dim.Type == dimType)
                    {
                        this.physicalDimension = dim;
                        System.Int32 pindex;
                        // When the text has no unit, the unit whose SubType equals unitSubType is
                        // used; if none matches, the dimension's user unit is used, or index 0
                        // when that index is out of range.
                        if (string.IsNullOrEmpty(this.unitString))
                        {
                            // Example: with three units and UserUnit 5, the fallback index becomes
                            // 0.
                            int userUnitIdx = 
                            ((dim.UserUnit >= dim.Units.Count) ? 0 : dim.UserUnit);
                            int unitStrIdx = userUnitIdx;
                            for (int i = 0; (i < dim.Units.Count); i = (i + 1))
                            {
                                if ((dim.Units[i].SubType == unitSubType))
                                {
                                    unitStrIdx = i;
                                    break;
                                }
                            }
                            this.unitString = dim.Units[unitStrIdx].Name;
                        }
                        else
                        {
                            // The unit text must be a key of this dimension's KnownUnits; a unit
                            // of another dimension, such as a length for a voltage, is rejected
                            // here with the mismatch message.
                            if (!dim.KnownUnits.ContainsKey(this.unitString))
                            {
                                string dimname = 
                                UnitConverter.PhysicalDimensionName(dimType);
                                throw new System.ApplicationException(
                                System.String.Format(Resources.ERROR_UNITCONVERSION_UNITTYPES_DONT_MATCH, dimname)
                                + " " + Resources.ERROR_UNITCONVERSION_UNITTYPES_DONT_MATCH_HINT);
                            }
                        }
                        // A name chosen above for an empty unit text goes through the same lookup
                        // as typed text, so pindex and imageFactor always come from this one call.
                        this.Unit = dim.FindUnitWithPraefix(ref this.unitString, out imageFactor, out pindex);
                        // The image factor multiplies in together with the unit factor before the
                        // offset is added.
                        this.normalizedValue = this.NormalizeValue(this.normalizedValue, pindex, imageFactor);
                        return;
                    }
                }
                // Reached only when no entry in PhysicalDimensions has the requested type.
                string dimname2 = UnitConverter.PhysicalDimensionName(dimType);
                throw new System.ApplicationException(
                System.String.Format(Resources.ERROR_UNITCONVERSION_UNITTYPES_DONT_MATCH, dimname2)
                + " " + Resources.ERROR_UNITCONVERSION_UNITTYPES_DONT_MATCH_HINT);
            }
            // For UNKNOWN, the unit text is looked up across all dimensions and the result sets
            // type and sub type; when pindex is negative, the parsed number is kept unconverted.
            if ((UnitConverter.PhysicalDimensions != null))
            {
                System.Double imageFactor2;
                System.Int32 pindex2;
                this.Unit = UnitConverter.FindUnitWithPraefix(ref this.unitString, out imageFactor2, out pindex2);
                if ((pindex2 >= 0))
                {
                    this.normalizedValue = this.NormalizeValue(this.normalizedValue, pindex2, imageFactor2);
                }
            }
        }
        /// <summary>
        /// Sub type 0 only chooses the unit when the text carries none.
        /// </summary>
        public ValueWithUnit(string text, PhysicalDimensionTypes dimType) : 
        this(text, dimType, 0)
        {
        }
        /// <summary>
        /// Lets a plain string such as "12.5 mV" be assigned to a ValueWithUnit; the unit is
        /// searched in all dimensions, and text without a readable number throws.
        /// </summary>
        public static implicit operator ValueWithUnit(string text)
        {
            System.Double value;
            string unitStr;
            if (SplitUnitValue(text, out value, out unitStr))
            {
                return new ValueWithUnit(value, unitStr);
            }
            throw new System.ApplicationException(
            Resources.ERROR_UNITCONVERSION_NUMERIC_VALUE_INVALID);
        }
        /// <summary>
        /// Returns false only when no number can be read; resolving the unit is left to the string
        /// constructor.
        /// </summary>
        public static bool TryCreateValueWithUnit(string text, out ValueWithUnit result)
        {
            System.Double normalizedValue;
            string unitString;
            if (!ValueWithUnit.SplitUnitValue(text, out normalizedValue, out unitString))
            {
                result = null;
                return false;
            }
            result = new ValueWithUnit(normalizedValue, unitString);
            return true;
        }
        /// <summary>
        /// Converts from the current unit into the base unit: multiply by the factor, add the
        /// offset, then take the reciprocal for inverse units.
        /// </summary>
        private double NormalizeValue(double val)
        {
            System.Double normalizedVal = ((val*this.unit.Factor)
             + this.unit.Offset);
            if ((this.unit.IsInverse == false))
            {
                return normalizedVal;
            }
            else
            {
                return (1/normalizedVal);
            }
        }
        /// <summary>
        /// Takes factor and offset from the dimension's unit at unitIndex but the inverse flag from
        /// the current unit, so unit must already be resolved.
        /// </summary>
        private double NormalizeValue(double val, int unitIndex)
        {
            System.Double normalizedVal = (((val*this.physicalDimension.Units[unitIndex].Factor)
            ) + this.physicalDimension.Units[unitIndex].Offset);
            if ((this.unit.IsInverse == false))
            {
                return normalizedVal;
            }
            else
            {
                return (1/normalizedVal);
            }
        }
        /// <summary>
        /// Same as the overload above, with the prefix's image factor multiplied into the factor
        /// before the offset; 20 with factor 1, image factor 1000 and offset 0 gives 20000.
        /// </summary>
        private double NormalizeValue(double val, int unitIndex, double siFactor)
        {
            System.Double normalizedVal = (((val*this.physicalDimension.Units[unitIndex].Factor)*siFactor) + this.physicalDimension.Units[unitIndex].Offset);
            if ((this.unit.IsInverse == false))
            {
                return normalizedVal;
            }
            else
            {
                return (1/normalizedVal);
            }
        }
        /// <summary>
        /// Splits trimmed text into a leading number and trailing unit text. It returns false with
        /// unit set to the whole text when there is no digit or decimal separator, and false with
        /// an empty unit when no leading part parses.
        /// </summary>
        private static bool SplitUnitValue(string text, out double value, out string unit)
        {
            value = Double.NaN;
            unit = string.Empty;
            text = text.Trim();
            System.String leadingNumeric = text;
            
            // Finds the last digit or decimal separator; nothing after it can belong to the
            // number, so the candidate is cut there first.
            System.Int32 idxFirstNonNumericChar = (leadingNumeric.LastIndexOfAny(ValueWithUnitHelper.DigitsOrDecimalSeperator)
             + 1);
            if ((idxFirstNonNumericChar < 1))
            {
                unit = text;
                return false;
            }
            if ((idxFirstNonNumericChar < leadingNumeric.Length))
            {
                leadingNumeric = leadingNumeric.Remove(idxFirstNonNumericChar);
            }
            // Shortens the candidate one character at a time from the right until it parses.
            // Example: "3 m2" is cut after the 2, "3 m2" and "3 m" fail, and "3 " parses because
            // trailing white space is allowed, so the unit becomes "m2".
            do
            {
                // Parsing uses the current culture at call time, including its thousands
                // separators.
                if (Double.TryParse(leadingNumeric, out value))
                {
                    // The unit is whatever follows the parsed part, trimmed; it is empty when the
                    // whole text was a number.
                    unit = text.Remove(0, leadingNumeric.Length).Trim();
                    return true;
                }
                else
                {
                    // Covers numbers such as "1e999" when the parser rejects them: the candidate
                    // needs an e that is neither first nor last, a positive integer exponent and a
                    // mantissa that parses.
                    int idx_e = 
                    leadingNumeric.LastIndexOf("e", System.StringComparison.OrdinalIgnoreCase);
                    if (((idx_e > 0) && (idx_e < (leadingNumeric.Length - 1))))
                    {
                        int exp;
                        if ((Int32.TryParse(leadingNumeric.Remove(0, (idx_e + 1)), out exp) && (exp > 0)))
                        {
                            System.Double mantissa;
                            if (Double.TryParse(leadingNumeric.Remove(idx_e), out mantissa))
                            {
                                // A positive mantissa gives positive infinity, any other gives
                                // negative infinity.
                                value = ((mantissa > 0) ? Double.PositiveInfinity : Double.NegativeInfinity);
                                unit = text.Remove(0, leadingNumeric.Length).Trim();
                                return true;
                            }
                        }
                    }
                }
                leadingNumeric = leadingNumeric.Remove((leadingNumeric.Length - 1));
            }
            while ((leadingNumeric.Length > 0));
            // Reached when not even the first character parses, for example for a lone decimal
            // separator.
            return false;
        }
        
        /// <summary>
        /// Reverses NormalizeValue: an inverse unit is inverted first, then the offset is
        /// subtracted and the result divided by DisplayUnitFactor. With factor 1000 and offset 0,
        /// 2500 shows as 2.5 when DisplayUnitFactor is also 1000.
        /// </summary>
        public double DisplayValue
        {
            get
            {
                if ((this.unit == null))
                {
                    return this.normalizedValue;
                }
                
                // A matching display variant skips the unit's offset and inversion; the base value
                // is simply divided by the variant factor.
                if (DisplayVariantFactor != 0 && FindDisplayVariant(this.unit) != null)
                {
                    return this.normalizedValue / DisplayVariantFactor;
                }
                
                return (((this.unit.IsInverse
                         ? (1 / this.normalizedValue)
                         : this.normalizedValue)
                         - this.unit.Offset)
                         / this.DisplayUnitFactor);
            }
        }
        /// <summary>
        /// Shows the unit's display scale, or the variant's scale when one matches, and picks the
        /// number format by sign; NaN fails both the zero and the negative test and uses the
        /// positive format.
        /// </summary>
        public string FormatValueWithoutUnit()
        {
            System.Double dispVal;
            if ((this.unit != null))
            {
                dispVal = this.unit.DisplayValue(this.normalizedValue);
                if (this.DisplayVariantFactor != 0 && this.FindDisplayVariant(this.unit) != null)
                {
                    dispVal = this.normalizedValue / this.DisplayVariantFactor;
                }
            }
            else
            {
                dispVal = this.normalizedValue;
            }
            
            if ((dispVal == 0))
            {
                return System.String.Format(this.zeroFormat, dispVal);
            }
            else
            {
                if ((dispVal < 0))
                {
                    return System.String.Format(this.negativeFormat, dispVal);
                }
                else
                {
                    return System.String.Format(this.positiveFormat, dispVal);
                }
            }
        }
        public string FormatValue()
        {
            return this.ToString();
        }
        /// <summary>
        /// Makes the same sign-based format choice as FormatValueWithoutUnit, but uses the
        /// with-unit formats and passes a unit name as argument 1.
        /// </summary>
        public override string ToString()
        {
            if ((this.unit != null))
            {
                System.Double dispVal;
                if (this.DisplayVariantFactor != 0)
                {
                    // A matching variant supplies both the scale and the unit name.
                    UnitDisplayVariant dv = this.FindDisplayVariant(this.unit);
                    if (dv != null)
                    {
                        string name = dv.Name;
                        dispVal = this.normalizedValue / this.DisplayVariantFactor;
                        if (dispVal == 0)
                        {
                            return System.String.Format(this.zeroFormatWithUnit, dispVal, name);
                        }
                        else if (dispVal < 0)
                        {
                            return System.String.Format(this.negativeFormatWithUnit, dispVal, name);
                        }
                        else
                        {
                            return System.String.Format(this.positiveFormatWithUnit, dispVal, name);
                        }
                    }
                }
                
                // Without a variant, a zero value is labelled with the unit's Name, while nonzero
                // values take the name that DisplayUnitString reports for the base value.
                dispVal = this.unit.DisplayValue(this.normalizedValue);
                if ((dispVal == 0))
                {
                    return System.String.Format(this.zeroFormatWithUnit,
                    dispVal, this.unit.Name);
                }
                else
                {
                    if ((dispVal < 0))
                    {
                        return System.String.Format(this.negativeFormatWithUnit,
                        dispVal, this.unit.DisplayUnitString(this.normalizedValue));
                    }
                    else
                    {
                        return System.String.Format(this.positiveFormatWithUnit,
                        dispVal, this.unit.DisplayUnitString(this.normalizedValue));
                    }
                }
            }
            // Without a resolved unit, the raw number is printed with the stored unit text, or
            // alone when that text is empty.
            if (string.IsNullOrEmpty(this.unitString))
            {
                return this.FormatValueWithoutUnit();
            }
            if ((this.normalizedValue == 0))
            {
                return System.String.Format(this.zeroFormatWithUnit,
                this.normalizedValue, this.unitString);
            }
            else
            {
                if ((this.normalizedValue < 0))
                {
                    return System.String.Format(this.negativeFormatWithUnit,
                    this.normalizedValue, this.unitString);
                }
                else
                {
                    return System.String.Format(this.positiveFormatWithUnit,
                    this.normalizedValue, this.unitString);
                }
            }
        }
        // Typename und Einheit des Messgrößenobjektes
        public uint Unit
        {
            // Example: a type whose enum value is 3, with sub type 2, packs to 3 × 65536 + 2 =
            // 196610.
            get
            {
                return ((((uint) ((ushort) this.type)) << 16)
                 + this.subType);
            }
            // Clears dimension and unit first, so a code whose type or sub type is not in the
            // tables leaves unit null. For UNKNOWN the unit text is kept; for other types it is
            // cleared and then set to the matching unit's name, or stays empty when none matches.
            set
            {
                this.type = ((Types.PhysicalDimensionTypes) ((int) (value >> 16)));
                this.subType = ((ushort) (value & 0xFFFF));
                this.physicalDimension = null;
                this.unit = null;
                if ((this.type != Types.PhysicalDimensionTypes.UNKNOWN))
                {
                    this.unitString = string.Empty;
                    // The first dimension with the matching type is used.
                    this.physicalDimension = UnitConverter.PhysicalDimensions.Find(
                    dim => dim.Type == this.type
                    );
                    if ((this.physicalDimension != null))
                    {
                        // The first unit with a matching SubType wins.
                        foreach (CALVETIX.Shared.Base.UnitDefinition u in this.physicalDimension.Units)
                        {
                            if ((u.SubType == this.subType))
                            {
                                this.unit = u;
                                this.unitString = u.Name;
                                return;
                            }
                        }
                    }
                }
            }
        }
        public PhysicalDimensionTypes UnitType
        {
            get
            {
                return this.type;
            }
        }
        public ushort SubType
        {
            get
            {
                return this.subType;
            }
        }
        /// <summary>
        /// The setter re-resolves type, sub type, dimension and unit from the text.
        /// </summary>
        public string UnitString
        {
            get
            {
                return this.unitString;
            }
            set
            {
                this.unitString = value;
                if ((this.unitString == string.Empty))
                {
                    this.type = Types.PhysicalDimensionTypes.Undefined;
                    this.subType = 0;
                    this.physicalDimension = null;
                    this.unit = null;
                }
                // Text recognized inside the current dimension keeps that dimension; otherwise the
                // state is reset to UNKNOWN and all dimensions are searched.
                if ((this.physicalDimension != null))
                {
                    System.Double imageFactor;
                    System.Int32 pindex;
                    this.Unit = this.physicalDimension.FindUnitWithPraefix(ref this.unitString, out imageFactor, out pindex);
                    if ((pindex >= 0))
                    {
                        return;
                    }
                }
                this.type = Types.PhysicalDimensionTypes.UNKNOWN;
                this.subType = 0;
                this.physicalDimension = null;
                this.unit = null;
                if ((UnitConverter.PhysicalDimensions != null))
                {
                    System.Double imageFactor2;
                    System.Int32 pindex2;
                    this.Unit = UnitConverter.FindUnitWithPraefix(ref this.unitString, out imageFactor2, out pindex2);
                }
            }
        }
        /// <summary>
        /// Returns a matching variant's name, else the name the unit reports for the value (its
        /// reciprocal for inverse units), else the stored text.
        /// </summary>
        public string DisplayUnitString
        {
            get
            {
                if ((this.unit != null))
                {
                    if (DisplayVariantFactor != 0)
                    {
                        UnitDisplayVariant dv = this.FindDisplayVariant(this.unit);
                        if (dv != null)
                        {
                            return dv.Name;
                        }
                    }
                    
                    if ((this.unit.IsInverse == false))
                    {
                        return this.unit.DisplayUnitString(this.normalizedValue);
                    }
                    else
                    {
                        return this.unit.DisplayUnitString((1/this.normalizedValue));
                    }
                }
                return this.unitString;
            }
        }
        /// <summary>
        /// Without a unit this falls back to Factor, which is then 1, so DisplayValue divides by 1.
        /// </summary>
        public double DisplayUnitFactor
        {
            get
            {
                
                if ((this.unit != null))
                {
                    if (DisplayVariantFactor != 0)
                    {
                        UnitDisplayVariant dv = this.FindDisplayVariant(this.unit);
                        if (dv != null)
                        {
                            return dv.Factor;
                        }
                    }
                    return this.unit.DisplayUnitFactor(this.normalizedValue);
                }
                return this.Factor;
            }
        }
        /// <summary>
        /// Identity factor 1 and offset 0 without a resolved unit, so callers can apply them
        /// unconditionally.
        /// </summary>
        public double Factor
        {
            get
            {
                if ((this.unit == null))
                {
                    return 1;
                }
                return this.unit.Factor;
            }
        }
        public double Offset
        {
            get
            {
                if ((this.unit == null))
                {
                    return 0;
                }
                return this.unit.Offset;
            }
        }
        /// <summary>
        /// Base-unit number; the setter stores it as is, with no conversion from any display unit.
        /// </summary>
        public double Value
        {
            get
            {
                return this.normalizedValue;
            }
            set
            {
                this.normalizedValue = value;
            }
        }
        // Wert des Messobjektes in gewünschter Einheit
        public double ValueAs(uint unitType)
        {
            // Splits a packed Unit code into type and sub type, the reverse of the Unit getter.
            return this.ValueAs(
            ((CALVETIX.Shared.Types.PhysicalDimensionTypes)
            (unitType >> 16)), 
            ((ushort) (unitType & 0xFFFF)));
        }
        /// <summary>
        /// Looks the name up across all units and divides the result by the prefix's image factor;
        /// a value reading 0.0125 in the matched unit with image factor 0.001 gives 12.5.
        /// </summary>
        public double ValueAs(string unitName)
        {
            string name = unitName;
            
            System.Double imageFactor;
            int index = UnitConverter.FindUnitWithPraefix(UnitConverter.AllUnits(), ref name,
            out imageFactor);
            // An unknown name is handled as the UNKNOWN type: Undefined values return their stored
            // number, and values of any type other than UNKNOWN and Undefined return NaN.
            if ((index < 0))
            {
                return this.ValueAs(
                CALVETIX.Shared.Types.PhysicalDimensionTypes.UNKNOWN,
                0);
            }
            // UnitTag turns the name left by the prefix search into its packed code.
            uint unitType = UnitConverter.UnitTag(name);
            return (this.ValueAs(unitType)
             / imageFactor);
        }
        public double ValueAs(Types.PhysicalDimensionTypes unitType, ushort unitSubType)
        {
            // Undefined and UNKNOWN are treated as interchangeable here, and the stored number is
            // returned as is.
            if (((this.type == Types.PhysicalDimensionTypes.Undefined)
              && (unitType == Types.PhysicalDimensionTypes.UNKNOWN))
              || ((this.type == Types.PhysicalDimensionTypes.UNKNOWN)
              && (unitType == Types.PhysicalDimensionTypes.Undefined)))
            {
                return this.normalizedValue;
            }
            // Conversion stays within one dimension; any other requested type returns NaN instead
            // of throwing.
            if (unitType != this.type)
            {
                return Double.NaN;
            }
            if ((this.physicalDimension != null))
            {
                foreach (UnitDefinition unit in this.physicalDimension.Units)
                {
                    if (unit.SubType == unitSubType)
                    {
                        // The matched unit's ValueToUnit converts the base value out; a sub type
                        // not in the dimension gives NaN.
                        return unit.ValueToUnit(this.normalizedValue);
                    }
                }
                return Double.NaN;
            }
            // Without a resolved dimension, the stored number is returned unconverted.
            return this.normalizedValue;
        }
        /// <summary>
        /// Checks the name against this value's dimension and throws on a mismatch, then formats
        /// ValueAs(unitName) with the format for its sign and the name exactly as passed.
        /// </summary>
        public string FormatValueAs(string unitName)
        {
            System.Collections.Generic.List<UnitDefinition> unitsForWhichTheResultWillBeFormatted = 
            UnitConverter.Units(this.UnitType);
            string tmp = unitName;
            
            System.Double imageFactor;
            if ((UnitConverter.FindUnitWithPraefix(
            unitsForWhichTheResultWillBeFormatted, ref tmp, out imageFactor) < 0))
            {
                
                string dimname = UnitConverter.PhysicalDimensionName(this.UnitType);
                throw new System.ApplicationException(
                System.String.Format(Resources.ERROR_UNITCONVERSION_UNITTYPES_DONT_MATCH,
                dimname) + " " + Resources.ERROR_UNITCONVERSION_UNITTYPES_DONT_MATCH_HINT);
            }
            System.Double res = this.ValueAs(unitName);
            if ((res == 0))
            {
                return System.String.Format(this.zeroFormatWithUnit, res, unitName);
            }
            else
            {
                if ((res < 0))
                {
                    return System.String.Format(this.negativeFormatWithUnit, res, unitName);
                }
                else
                {
                    return System.String.Format(this.positiveFormatWithUnit, res, unitName);
                }
            }
        }
        /// <summary>
        /// Parses user text in this value's dimension and returns the base-unit number without
        /// changing this instance; a resolved dimension is required.
        /// </summary>
        public double ExtractValue(string text)
        {
            if ((this.physicalDimension == null))
            {
                throw new System.ApplicationException(
                Resources.ERROR_UNITCONVERSION_UNIT_UNKNOWN);
            }
            // sanitize input: remove Prefix
            System.String valueText = text.Trim();
            int positiveLength = (string.IsNullOrEmpty(this.positiveFormatPrefix)
             ? 0 : this.positiveFormatPrefix.Length);
            int negativeLength = (string.IsNullOrEmpty(this.negativeFormatPrefix)
             ? 0 : this.negativeFormatPrefix.Length);
            string firstPrefix;
            string secondPrefix;
            // The longer prefix is tried first, so when one prefix begins with the other, the
            // shorter one cannot strip only part of it; with equal lengths the positive prefix
            // goes first.
            if ((positiveLength >= negativeLength))
            {
                firstPrefix = this.positiveFormatPrefix;
                secondPrefix = this.negativeFormatPrefix;
            }
            else
            {
                firstPrefix = this.negativeFormatPrefix;
                secondPrefix = this.positiveFormatPrefix;
            }
            if ((string.IsNullOrEmpty(firstPrefix) == false))
            {
                if (valueText.StartsWith(firstPrefix))
                {
                    valueText = valueText.Remove(0, firstPrefix.Length).TrimStart();
                }
                else if ((string.IsNullOrEmpty(secondPrefix) == false)
                 && valueText.StartsWith(secondPrefix))
                {
                    valueText = valueText.Remove(0, secondPrefix.Length).TrimStart();
                }
            }
            System.Double value;
            System.String unitString;
            // Only the positive and negative prefixes have been stripped; the zero prefix is not
            // considered.
            bool success = SplitUnitValue(valueText, out value, out unitString);
            if ((success == false)
             && string.IsNullOrEmpty(unitString))
            {
                throw new System.ApplicationException(
                Resources.ERROR_UNITCONVERSION_NUMERIC_VALUE_INVALID);
            }
            // singular/plural / uncertain unit for zero
            if ((success == false))
            {
                if (unitString.Equals(this.zeroFormatWithUnit))
                {
                    return 0;
                }
                throw new System.ApplicationException(
                Resources.ERROR_UNITCONVERSION_NUMERIC_VALUE_INVALID);
            }
            System.Double imageFactor = 1;
            int pindex = 0;
            // A bare number keeps pindex 0 and image factor 1, so it is read in the dimension's
            // first unit.
            if (string.IsNullOrEmpty(unitString) == false)
            {
                System.String tmp = unitString;
                // The lookup works on a copy, so the parsed unit text itself is not changed.
                this.physicalDimension.FindUnitWithPraefix(ref tmp, out imageFactor, out pindex);
                if ((pindex < 0))
                {
                    string dimname = 
                    UnitConverter.PhysicalDimensionName(this.type);
                    throw new System.ApplicationException(
                    System.String.Format(Resources.ERROR_UNITCONVERSION_UNITTYPES_DONT_MATCH, dimname)
                    + " " +Resources.ERROR_UNITCONVERSION_UNITTYPES_DONT_MATCH_HINT);
                }
            }
            // Factor and offset come from the dimension's unit at pindex, and the inverse flag
            // from this value's own unit.
            return NormalizeValue(value, pindex, imageFactor);
        }
        /// <summary>
        /// Value in the dimension's user unit from UnitConverter.UserUnit; UNKNOWN and Undefined
        /// values return the stored number.
        /// </summary>
        public double UserUnitValue
        {
            get
            {
                if ((this.type == Types.PhysicalDimensionTypes.UNKNOWN)
                 || (this.type == Types.PhysicalDimensionTypes.Undefined))
                {
                    return this.Value;
                }
                ushort userUnit = UnitConverter.UserUnit(this.type);
                // Here a display variant of the user unit decides, not one of the current unit.
                if (this.DisplayVariantFactor != 0 && this.physicalDimension != null
                 && this.FindDisplayVariant(userUnit) != null)
                {
                    return this.normalizedValue / this.DisplayVariantFactor;
                }
                return this.ValueAs(this.type, userUnit);
            }
        }
        /// <summary>
        /// Mirrors UserUnitValue, but for the unit name.
        /// </summary>
        public string UserUnitString
        {
            get
            {
                if ((this.type == Types.PhysicalDimensionTypes.UNKNOWN)
                 || (this.type == Types.PhysicalDimensionTypes.Undefined))
                {
                    return this.unitString;
                }
                ushort userUnit = UnitConverter.UserUnit(this.type);
                if (this.DisplayVariantFactor != 0 && this.physicalDimension != null)
                {
                    UnitDisplayVariant dv = this.FindDisplayVariant(userUnit);
                    if (dv != null)
                    {
                        return dv.Name;
                    }
                }
                return UnitConverter.UnitName(this.type, userUnit);
            }
        }
        /// <summary>
        /// Finds the unit with this sub type in the current dimension and then its variant;
        /// physicalDimension must be set.
        /// </summary>
        private UnitDisplayVariant FindDisplayVariant(ushort unitSubType)
        {
            foreach (UnitDefinition u in this.physicalDimension.Units)
            {
                if (u.SubType == unitSubType)
                {
                    return this.FindDisplayVariant(u);
                }
            }
            return null;
        }
        private UnitDisplayVariant FindDisplayVariant(UnitDefinition preferredUnit)
        {
            foreach (UnitDisplayVariant dv in preferredUnit.DisplayVariants)
            {
                // Matches on relative difference: 0.001 and 0.00100000001 differ by 1e-11, which
                // is 1e-8 relative and below 1e-7. Callers check that DisplayVariantFactor is
                // nonzero first because it is the divisor.
                if (System.Math.Abs(dv.Factor - this.DisplayVariantFactor) / this.DisplayVariantFactor < 1e-07)
                {
                    return dv;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Setting the number format also rebuilds the with-unit format and the prefix. "+{0:F2}"
        /// splits into "+" and "0:F2}", giving prefix "+"; "{0:F2}" gives an empty prefix, and a
        /// format with no brace gives none.
        /// </summary>
        public string PositiveDisplayFormat
        {
            get
            {
                return this.positiveFormat;
            }
            set
            {
                this.positiveFormat = value;
                this.positiveFormatWithUnit = this.positiveFormat + this.positiveUnitFormat;
                string[] parts = this.positiveFormat.Split('{');
                this.positiveFormatPrefix = parts.Length > 1 ? parts[0] : string.Empty;
            }
        }
        public string NegativeDisplayFormat
        {
            get
            {
                return this.negativeFormat;
            }
            set
            {
                this.negativeFormat = value;
                this.negativeFormatWithUnit = this.negativeFormat + this.negativeUnitFormat;
                string[] parts = this.negativeFormat.Split('{');
                this.negativeFormatPrefix = parts.Length > 1 ? parts[0] : string.Empty;
            }
        }
        public string ZeroDisplayFormat
        {
            get
            {
                return this.zeroFormat;
            }
            set
            {
                this.zeroFormat = value;
                this.zeroFormatWithUnit = this.zeroFormat + this.zeroUnitFormat;
                string[] parts = this.zeroFormat.Split('{');
                this.zeroFormatPrefix = parts.Length > 1 ? parts[0] : string.Empty;
            }
        }
        /// <summary>
        /// Write-only; sets all three sign formats to one value and recomputes only the positive
        /// and negative prefixes, the two that ExtractValue reads.
        /// </summary>
        public string DisplayFormat
        {
            set
            {
                this.positiveFormat = value;
                this.negativeFormat = value;
                this.zeroFormat = value;
                this.positiveFormatWithUnit = value + this.positiveUnitFormat;
                this.negativeFormatWithUnit = value + this.negativeUnitFormat;
                this.zeroFormatWithUnit = value + this.zeroUnitFormat;
                string[] parts = this.positiveFormat.Split('{');
                this.positiveFormatPrefix = parts.Length > 1 ? parts[0] : string.Empty;
                parts = this.negativeFormat.Split('{');
                this.negativeFormatPrefix = parts.Length > 1 ? parts[0] : string.Empty;
            }
        }
        /// <summary>
        /// Changing the unit part recombines it with the current number format; the number-format
        /// setters do the same with the current unit part, so the two can be set in either order.
        /// </summary>
        public string PositiveUnitDisplayFormat
        {
            get
            {
                return this.positiveUnitFormat;
            }
            set
            {
                this.positiveUnitFormat = value;
                this.positiveFormatWithUnit = this.positiveFormat + value;
            }
        }
        public string NegativeUnitDisplayFormat
        {
            get
            {
                return this.negativeUnitFormat;
            }
            set
            {
                this.negativeUnitFormat = value;
                this.negativeFormatWithUnit = this.negativeFormat + value;
            }
        }
        public string ZeroUnitDisplayFormat
        {
            get
            {
                return this.zeroUnitFormat;
            }
            set
            {
                this.zeroUnitFormat = value;
                this.zeroFormatWithUnit = this.zeroFormat + value;
            }
        }
        /// <summary>
        /// Write-only counterpart of DisplayFormat for the unit part; the prefixes do not depend on
        /// it.
        /// </summary>
        public string UnitDisplayFormat
        {
            set
            {
                this.positiveUnitFormat = value;
                this.negativeUnitFormat = value;
                this.zeroUnitFormat = value;
                this.positiveFormatWithUnit = this.positiveFormat + value;
                this.negativeFormatWithUnit = this.negativeFormat + value;
                this.zeroFormatWithUnit = this.zeroFormat + value;
            }
        }
        
        /// <summary>
        /// Orders by the UnitType enum value first and then by base value, so equal quantities in
        /// different sub types of one dimension compare equal. This instance counts as greater than
        /// null or any object that is not a ValueWithUnit.
        /// </summary>
        public int CompareTo(object secondVal)
        {
            ValueWithUnit second = secondVal as ValueWithUnit;
            if (second == null)
            {
                return 1;
            }
            
            if (UnitType != second.UnitType)
            {
                if (UnitType < second.UnitType)
                {
                    return -1;
                }
                return 1;
            }
            
            if (Value != second.Value)
            {
                if (Value < second.Value)
                {
                    return -1;
                }
                return 1;
            }
            return 0;
        }
        
        /// <summary>
        /// The result keeps the type and sub type of the left operand, and the combined base values
        /// are stored as its base value without further conversion.
        /// </summary>
        public static ValueWithUnit operator +(ValueWithUnit a, ValueWithUnit b)
        {
            // The 0 only selects the unit, and the Value initializer then overwrites whatever the
            // constructor normalized. The constructor still throws if the left operand's sub type
            // cannot be resolved for a type other than UNKNOWN, Undefined and NONE.
            if (a.UnitType == b.UnitType) 
            {
                return new ValueWithUnit(0, a.UnitType, a.SubType) { Value = a.Value + b.Value };
            }
            throw new System.InvalidOperationException("UnitTypes not compatible");
        }
        public static ValueWithUnit operator -(ValueWithUnit a, ValueWithUnit b)
        {
            if (a.UnitType == b.UnitType) 
            {
                // Same pattern as addition: the difference of base values is kept under the left
                // operand's type and sub type.
                return new ValueWithUnit(0, a.UnitType, a.SubType) { Value = a.Value - b.Value };
            }
            throw new System.InvalidOperationException("UnitTypes not compatible");
        }
        public static ValueWithUnit operator *(ValueWithUnit a, ValueWithUnit b)
        {
            if (a.UnitType == b.UnitType) 
            {
                // Same pattern: the product of base values is kept under the left operand's type
                // and sub type.
                return new ValueWithUnit(0, a.UnitType, a.SubType) { Value = a.Value * b.Value };
            }
            throw new System.InvalidOperationException("UnitTypes not compatible");
        }
        /// <summary>
        /// A divisor of zero is rejected before the type check. Equal dimensions give a
        /// dimensionless ratio. Length divided by Time gives Speed. Rpm divided by
        /// Frequency scales the divisor by 60 and gives a dimensionless result. Any other
        /// pair throws.
        /// </summary>
        public static ValueWithUnit operator /(ValueWithUnit a, ValueWithUnit b)
        {
            // Checked before the types are compared, so a zero divisor throws
            // DivideByZeroException even for incompatible types.
            if (b.Value == 0) 
            {
                throw new System.DivideByZeroException("Division by zero is undefined.");
            }
            
            if (a.UnitType == b.UnitType) 
            {
                // Undefined keeps the ratio unchanged; base values 6 and 2 give 3 with sub type 0.
                return new ValueWithUnit((a.Value / b.Value), CALVETIX.Shared.Types.PhysicalDimensionTypes.Undefined);
            }
            
            if (a.UnitType == CALVETIX.Shared.Types.PhysicalDimensionTypes.Length
            && b.UnitType == CALVETIX.Shared.Types.PhysicalDimensionTypes.Time) 
            {
                // The quotient of base values goes to the constructor as a value in Speed sub type
                // 0 and is normalized through that unit, so it equals the base speed only when
                // that unit has factor 1 and offset 0.
                return new ValueWithUnit((a.Value / b.Value), CALVETIX.Shared.Types.PhysicalDimensionTypes.Speed);
            }
            
            if (a.UnitType == CALVETIX.Shared.Types.PhysicalDimensionTypes.Rpm
            && b.UnitType == CALVETIX.Shared.Types.PhysicalDimensionTypes.Frequency) 
            {
                // Example: base values 120 and 1 give 120 / (1 × 60) = 2.
                return new ValueWithUnit((a.Value / (b.Value * 60d)), CALVETIX.Shared.Types.PhysicalDimensionTypes.Undefined);
            }
            
            throw new System.InvalidOperationException("UnitTypes not compatible");
        }
        /// <summary>
        /// The double operand is combined with the base-unit value, and the result is stored as the
        /// base value in the left operand's unit.
        /// </summary>
        public static ValueWithUnit operator +(ValueWithUnit a, double b)
        {
            // Example: a base value of 2.5 plus 1 gives 3.5 in base units, whatever unit the value
            // is displayed in.
            return new ValueWithUnit(0, a.UnitType, a.SubType) { Value = a.Value + b };
        }
        public static ValueWithUnit operator -(ValueWithUnit a, double b)
        {
            return new ValueWithUnit(0, a.UnitType, a.SubType) { Value = a.Value - b };
        }
        public static ValueWithUnit operator *(ValueWithUnit a, double b)
        {
            return new ValueWithUnit(0, a.UnitType, a.SubType) { Value = a.Value * b };
        }
        /// <summary>
        /// Zero is rejected before the new instance is built; the other double operators accept any
        /// operand.
        /// </summary>
        public static ValueWithUnit operator /(ValueWithUnit a, double b)
        {
            if (b == 0) 
            {
                throw new System.DivideByZeroException("Division by zero is undefined.");
            }
            return new ValueWithUnit(0, a.UnitType, a.SubType) { Value = a.Value / b };
        }
    }
    public static class ValueWithUnitHelper
    {
        /// <summary>
        /// Ten digits plus the decimal separator, which overwrites the eleventh slot in the static
        /// constructor; SplitUnitValue uses the array to find where the number ends.
        /// </summary>
        public static char[] DigitsOrDecimalSeperator;
        static ValueWithUnitHelper()
        {
            DigitsOrDecimalSeperator = ( new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'x' });
            // Captured once, when the class is first used; later changes to CurrentCulture do not
            // update the array, while Double.TryParse reads the culture on each call.
            DigitsOrDecimalSeperator[10] = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
        }
    }
    /// <summary>
    /// Loads XML files so that elements carry their source line and column.
    /// </summary>
    public class XmlDocumentWithLineNumber : System.Xml.XmlDocument
    {
        private System.Xml.XmlTextReader reader;
        public string FileName { get; private set; }
        /// <summary>
        /// Keeps the XmlTextReader in a field so the insert handler can read its current position;
        /// the handler is attached only while this load runs.
        /// </summary>
        public override void Load(string fileName)
        {
            // Set before the file is opened, so it names the file even when opening or parsing
            // throws.
            this.FileName = fileName;
            System.IO.Stream inStream = System.IO.File.OpenRead(fileName);
            this.reader = new System.Xml.XmlTextReader(inStream);
            // With no resolver, external references in the document are not fetched.
            this.reader.XmlResolver = null;

            // Attached just before loading and removed in finally, so inserts made after loading
            // do not pick up a stale reader position.
            base.NodeInserted += this.XmlDocumentWithLineNumberNodeInserted;
            try
            {
                base.Load(this.reader);
            }
            finally
            {
                base.NodeInserted -= this.XmlDocumentWithLineNumberNodeInserted;
                inStream.Dispose();
            }
        }
        /// <summary>
        /// Only elements created by CreateElement below carry line fields, and other nodes are
        /// ignored; the stored position is the reader's position when the insert happens.
        /// </summary>
        private void XmlDocumentWithLineNumberNodeInserted(object sender, System.Xml.XmlNodeChangedEventArgs e)
        {
            if ((sender is XmlDocumentWithLineNumber == false))
            {
                return;
            }
            object typedElementHelp = e.Node as XmlElementWithLineInfo;
            if ((typedElementHelp == null))
            {
                return;
            }
            ((XmlElementWithLineInfo) typedElementHelp).LineNumber = this.reader.LineNumber;
            ((XmlElementWithLineInfo) typedElementHelp).LinePosition = this.reader.LinePosition;
        }
        /// <summary>
        /// Every element this document creates is an XmlElementWithLineInfo, during Load or later;
        /// elements created outside Load keep LineNumber and LinePosition at 0.
        /// </summary>
        public override System.Xml.XmlElement CreateElement(string prefix, string localname, string nsUri)
        {
            return new XmlElementWithLineInfo(prefix, localname, nsUri, this);
        }
    }
    /// <summary>
    /// Exposes line data through IXmlLineInfo; HasLineInfo returns true even when no position was
    /// recorded, and both numbers are then 0.
    /// </summary>
    public class XmlElementWithLineInfo : System.Xml.XmlElement, System.Xml.IXmlLineInfo
    {
        public XmlElementWithLineInfo(string prefix, string localname, string nsUri, System.Xml.XmlDocument doc) : 
        base(prefix, localname, nsUri, doc)
        {
        }
        public int LineNumber { get; set; }
        public int LinePosition { get; set; }
        public bool HasLineInfo()
        {
            return true;
        }
    }
}
