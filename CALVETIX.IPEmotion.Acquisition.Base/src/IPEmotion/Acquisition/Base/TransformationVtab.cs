/*
 * Maps channel values to text through a verbal table of sensor ranges, with one subclass per way
 * the raw value is stored in a byte buffer. A raw value becomes a sensor value through the sensor
 * factor and offset, and then a physical value through the physical factor and offset.
 * GetVtabValue undoes the physical step and returns the text of the first range that holds the
 * sensor value; failing that, it returns the default text or the formatted number.
 * GetPhysicalValue(string) maps matching text back to its range's minimum, and GetRawValue(double)
 * undoes both linear steps.
 */
using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public abstract class TransformationVtab : Transformation
    {
        #region Member Variables

        /// <summary>
        /// Parallel tables in which entry i covers sensor values from sensorMinValues[i] up to, but
        /// not including, sensorMaxValues[i] and shows stringValues[i]. An entry whose minimum
        /// equals its maximum is a single point.
        /// </summary>
        protected double[] sensorMinValues = null;
        protected double[] sensorMaxValues = null;
        protected string[] stringValues = null;

        /// <summary>
        /// Text shown when no range matches. When it is null, the number itself is formatted
        /// instead.
        /// </summary>
        protected string defaultValue = null;
        
        /// <summary>
        /// Sensor value = raw * sensorFactor + sensorOffset.
        /// </summary>
        protected double sensorFactor = 0.0;
        protected double sensorOffset = 0.0;
        /// <summary>
        /// Physical value = sensor value * physicalFactor + physicalOffset. GetVtabValue divides by
        /// physicalFactor to go back.
        /// </summary>
        private double physicalFactor = 0.0;
        private double physicalOffset = 0.0;

        /// <summary>
        /// Unit with a leading space, or null when none was given. It is only appended to numbers
        /// shown without a table match.
        /// </summary>
        private string displayUnit = null;

        /// <summary>
        /// Stored mode. The getter still reports VerbalTable when every entry is a single point.
        /// </summary>
        protected TransformationMode transformationMode = TransformationMode.VerbalTableRange;

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the arrays by reference. Nothing here checks for null or for matching lengths.
        /// </summary>
        protected TransformationVtab(int offset, string format,
                                     double[] sensMinValues, double[] sensMaxValues,
                                     string[] stringValues, string defaultValue,
                                     double sensFactor, double sensOffset,
                                     double physFactor, double physOffset,
                                     string unit) : base(offset, format)
        {
            sensorMinValues = sensMinValues;
            sensorMaxValues = sensMaxValues;
            this.stringValues = stringValues;

            this.defaultValue = defaultValue;

            sensorFactor = sensFactor;
            sensorOffset = sensOffset;

            physicalFactor = physFactor;
            physicalOffset = physOffset;

            if (!string.IsNullOrEmpty(unit))
            {
                displayUnit = " " + unit;
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Gives the returned object its own copies of all three tables. A null table makes this
        /// throw NullReferenceException.
        /// </summary>
        public override Object Clone()
        {
            TransformationVtab transformation = (TransformationVtab)base.Clone();
            transformation.sensorMinValues = (double[])sensorMinValues.Clone();
            transformation.sensorMaxValues = (double[])sensorMaxValues.Clone();
            transformation.stringValues = (string[])stringValues.Clone();
            return transformation;
        }

        #endregion

        #region Properties

        public double SensorFactor
        {
            get { return sensorFactor; }
        }

        public double SensorOffset
        {
            get { return sensorOffset; }
        }

        /// <summary>
        /// These getters return the live arrays, so a caller's element writes change this
        /// transformation.
        /// </summary>
        public double[] SensorMinValues
        {
            get { return sensorMinValues; }
        }

        public double[] SensorMaxValues
        {
            get { return sensorMaxValues; }
        }

        public string[] StringValues
        {
            get { return stringValues; }
        }

        public string DefaultValue
        {
            get { return defaultValue; }
        }

        public double PhysicalFactor
        {
            get { return physicalFactor; }
        }

        public double PhysicalOffset
        {
            get { return physicalOffset; }
        }
        #endregion

        #region From Transformation

        /// <summary>
        /// Objects of any two verbal-table subclasses are equal when every factor, every offset,
        /// the default text and every table entry match. Any other type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            TransformationVtab transformation = obj as TransformationVtab;

            if (transformation == null)
            {
                return false;
            }

            // Do first a simple comparison of the factor and offset. This is faster
            // than comparing all the sample points.

            if (sensorFactor != transformation.SensorFactor || sensorOffset != transformation.SensorOffset)
            {
                return false;
            }

            if (physicalFactor != transformation.PhysicalFactor || physicalOffset != transformation.PhysicalOffset)
            {
                return false;
            }

            // String != compares by ordinal value, so two null defaults are equal, while null and
            // an empty string are not.
            if (defaultValue != transformation.DefaultValue)
            {
                return false;
            }

            // If the simple comparison succeeded, check all the sample points

            if ((sensorMinValues.Length != transformation.sensorMinValues.Length) ||
                (sensorMaxValues.Length != transformation.sensorMaxValues.Length) ||
                (stringValues.Length != transformation.StringValues.Length))
            {
                return false;
            }

            for (int i = 0; i < sensorMinValues.Length; i++)
            {
                if (sensorMinValues[i] != transformation.sensorMinValues[i])
                {
                    return false;
                }
            }

            for (int i = 0; i < sensorMaxValues.Length; i++)
            {
                if (sensorMaxValues[i] != transformation.sensorMaxValues[i])
                {
                    return false;
                }
            }

            // Compared ordinally and case-sensitively, unlike the culture-aware lookup in
            // GetPhysicalValue(string).
            for (int i = 0; i < stringValues.Length; i++)
            {
                if (stringValues[i] != transformation.StringValues[i])
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Example with physicalFactor 2 and physicalOffset 1: physical 7 gives sensor value 3.
        /// With ranges [0, 2) "Low" and [2, 5) "High", the result is "High"; physical 11 gives
        /// sensor value 5, which matches no range and falls through to the default.
        /// </summary>
        protected string GetVtabValue(double physicalValue, bool formatWithUnit)
        {
            // A zero physicalFactor gives infinity or NaN here. NaN matches no range.
            double sensorValue = (physicalValue - physicalOffset) / physicalFactor;

            // The first matching entry wins when ranges overlap.
            for (int i = 0; i < sensorMinValues.GetLength(0); i++)
            {
                if (sensorMinValues[i] <= sensorValue && sensorMaxValues[i] > sensorValue)
                {
                    return stringValues[i];
                }
            }

            // With no default text, the physical value is formatted with the base format string.
            // Only this fallback can carry the unit.
            if (defaultValue == null)
            {
                if (formatWithUnit)
                {
                    return string.Format("{0}{1}", ((double)physicalValue).ToString(formatString), displayUnit);
                }

                return ((double)physicalValue).ToString(formatString);
            }

            return defaultValue;
        }

        /// <summary>
        /// Example: raw 10 with sensorFactor 0.5 and sensorOffset 1 gives sensor value 6. With
        /// physicalFactor 2 and physicalOffset -3 that becomes 9.
        /// </summary>
        public override double GetPhysicalValue(double rawValue)
        {
            double sensorValue = (rawValue * SensorFactor) + SensorOffset;
            return (sensorValue * physicalFactor) + physicalOffset;
        }

        /// <summary>
        /// Reads through GetRawValue, which uses bufferOffset rather than the offset argument.
        /// Every typed subclass except TransformationVtabNumeric overrides this method.
        /// </summary>
        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            double rawValue = GetRawValue(rawValueBuffer);
            double sensorValue = (rawValue * SensorFactor) + SensorOffset;
            return (sensorValue * physicalFactor) + physicalOffset;
        }

        /// <summary>
        /// Matching text maps to its entry's minimum sensor value, converted to physical. Example:
        /// "High" with minimum 2, physicalFactor 2 and physicalOffset 1 gives 5, which GetVtabValue
        /// shows as "High" again.
        /// </summary>
        public override double GetPhysicalValue(string displayValue)
        {
            double result = 0.0;
            for (int i = 0; i < stringValues.Length; i++)
            {
                string sValue = stringValues[i];
                // string.Compare is culture-aware and case-sensitive. With duplicate texts, the
                // first entry is used.
                if (string.Compare(sValue, displayValue) == 0)
                {
                    result = sensorMinValues[i];
                    return (result * physicalFactor) + physicalOffset;
                }
            }

            // Text that matches no entry is parsed as a number in the current culture and returned
            // unchanged as the physical value. Text that does not parse gives NaN.
            if (!double.TryParse(displayValue, out result))
            {
                return double.NaN;
            }

            return result;
        }

        /// <summary>
        /// Undoes both linear steps of GetPhysicalValue(double). Example: 9 gives (9 + 3) / 2 = 6,
        /// and then (6 - 1) / 0.5 = 10. A zero factor gives infinity or NaN.
        /// </summary>
        public override double GetRawValue(double physicalValue)
        {
            double sensorValue = (physicalValue - physicalOffset) / physicalFactor;

            return (sensorValue - sensorOffset) / sensorFactor;
        }

        /// <summary>
        /// The unit is never appended on this path.
        /// </summary>
        public override string GetDisplayValue(double physicalValue)
        {
            return GetVtabValue(physicalValue, false);
        }

        public override string GetDisplayValue(byte[] rawValueBuffer, bool formatWithUnit)
        {
            // The raw value is read at the stored bufferOffset.
            return GetVtabValue(GetPhysicalValue(rawValueBuffer, bufferOffset), formatWithUnit);
        }

        public override TransformationMode TransformationMode
        {
            get
            {
                // Check if at least one range is not a point before returning the transformation mode.

                TransformationMode savedMode = transformationMode;
                // An empty table skips this loop and reports VerbalTable.
                for (int i = 0; i < sensorMinValues.GetLength(0); ++i)
                {
                    if (sensorMinValues[i] != sensorMaxValues[i])
                    {
                        // It's at least one range, so it can be a VTAB transformation
                        return savedMode;
                    }
                }

                // All ranges are points so it can only be a single-point VTAB transformation
                return TransformationMode.VerbalTable;
            }

            set
            {
                // Any other mode is ignored, and the previous mode stays.
                if (value == TransformationMode.VerbalTable ||
                    value == TransformationMode.VerbalTableRange)
                {
                    transformationMode = value;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Reads the whole byte at the offset as an unsigned value. The byte argument converts
    /// implicitly to double, so the call resolves to GetPhysicalValue(double) and applies both
    /// linear steps. The other typed subclasses use the same call.
    /// </summary>
    public class TransformationVtabBit : TransformationVtab
    {
        #region Constructors

        public TransformationVtabBit(int offset, string format,
                                     double[] sensMinValues, double[] sensMaxValues,
                                     string[] stringValues, string defaultValue,
                                     double sensFactor, double sensOffset,
                                     double physFactor, double physOffset,
                                     string unit)
            : base(offset, format, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, unit)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetPhysicalValue(rawValueBuffer[offset]);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return rawValueBuffer[bufferOffset];
        }

        #endregion
    }

    /// <summary>
    /// Reinterprets the byte as signed, so byte 200 becomes -56.
    /// </summary>
    public class TransformationVtabInt8 : TransformationVtab
    {
        #region Constructors

        public TransformationVtabInt8(int offset, string format,
                                      double[] sensMinValues, double[] sensMaxValues,
                                      string[] stringValues, string defaultValue,
                                      double sensFactor, double sensOffset,
                                      double physFactor, double physOffset,
                                      string unit)
            : base(offset, format, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, unit)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetPhysicalValue((double)(sbyte)rawValueBuffer[offset]);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return (sbyte)rawValueBuffer[bufferOffset];
        }

        #endregion
    }

    public class TransformationVtabUInt8 : TransformationVtab
    {
        #region Constructors

        public TransformationVtabUInt8(int offset, string format,
                                       double[] sensMinValues, double[] sensMaxValues,
                                       string[] stringValues, string defaultValue,
                                       double sensFactor, double sensOffset,
                                       double physFactor, double physOffset,
                                       string unit)
            : base(offset, format, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, unit)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetPhysicalValue(rawValueBuffer[offset]);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return rawValueBuffer[bufferOffset];
        }

        #endregion
    }

    /// <summary>
    /// BitConverter decodes in the machine's byte order and throws if the buffer holds fewer than
    /// two bytes from the offset. The wider types that follow work the same way with 4 or 8 bytes.
    /// </summary>
    public class TransformationVtabInt16 : TransformationVtab
    {
        #region Constructors

        public TransformationVtabInt16(int offset, string format,
                                       double[] sensMinValues, double[] sensMaxValues,
                                       string[] stringValues, string defaultValue,
                                       double sensFactor, double sensOffset,
                                       double physFactor, double physOffset,
                                       string unit)
            : base(offset, format, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, unit)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetPhysicalValue(BitConverter.ToInt16(rawValueBuffer, offset));
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToInt16(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    public class TransformationVtabUInt16 : TransformationVtab
    {
        #region Constructors

        public TransformationVtabUInt16(int offset, string format,
                                        double[] sensMinValues, double[] sensMaxValues,
                                        string[] stringValues, string defaultValue,
                                        double sensFactor, double sensOffset,
                                        double physFactor, double physOffset,
                                        string unit)
            : base(offset, format, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, unit)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetPhysicalValue(BitConverter.ToUInt16(rawValueBuffer, offset));
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToUInt16(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    public class TransformationVtabInt32 : TransformationVtab
    {
        #region Constructors

        public TransformationVtabInt32(int offset, string format,
                                       double[] sensMinValues, double[] sensMaxValues,
                                       string[] stringValues, string defaultValue,
                                       double sensFactor, double sensOffset,
                                       double physFactor, double physOffset,
                                       string unit)
            : base(offset, format, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, unit)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetPhysicalValue(BitConverter.ToInt32(rawValueBuffer, offset));
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToInt32(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    public class TransformationVtabUInt32 : TransformationVtab
    {
        #region Constructors

        public TransformationVtabUInt32(int offset, string format,
                                        double[] sensMinValues, double[] sensMaxValues,
                                        string[] stringValues, string defaultValue,
                                        double sensFactor, double sensOffset,
                                        double physFactor, double physOffset,
                                        string unit)
            : base(offset, format, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, unit)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetPhysicalValue(BitConverter.ToUInt32(rawValueBuffer, offset));
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToUInt32(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    public class TransformationVtabInt64 : TransformationVtab
    {
        #region Constructors

        public TransformationVtabInt64(int offset, string format,
                                       double[] sensMinValues, double[] sensMaxValues,
                                       string[] stringValues, string defaultValue,
                                       double sensFactor, double sensOffset,
                                       double physFactor, double physOffset,
                                       string unit)
            : base(offset, format, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, unit)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetPhysicalValue(BitConverter.ToInt64(rawValueBuffer, offset));
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToInt64(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    /// <summary>
    /// Values above 2^53 lose precision when converted to double.
    /// </summary>
    public class TransformationVtabUInt64 : TransformationVtab
    {
        #region Constructors

        public TransformationVtabUInt64(int offset, string format,
                                        double[] sensMinValues, double[] sensMaxValues,
                                        string[] stringValues, string defaultValue,
                                        double sensFactor, double sensOffset,
                                        double physFactor, double physOffset,
                                        string unit)
            : base(offset, format, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, unit)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetPhysicalValue((double)BitConverter.ToUInt64(rawValueBuffer, offset));
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToUInt64(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    /// <summary>
    /// The single-precision value is widened to double before the linear steps.
    /// </summary>
    public class TransformationVtabFloat32 : TransformationVtab
    {
        #region Constructors

        public TransformationVtabFloat32(int offset, string format,
                                         double[] sensMinValues, double[] sensMaxValues,
                                         string[] stringValues, string defaultValue,
                                         double sensFactor, double sensOffset,
                                         double physFactor, double physOffset,
                                         string unit)
            : base(offset, format, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, unit)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetPhysicalValue((double)BitConverter.ToSingle(rawValueBuffer, offset));
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return (double)BitConverter.ToSingle(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    public class TransformationVtabFloat64 : TransformationVtab
    {
        #region Constructors

        public TransformationVtabFloat64(int offset, string format,
                                         double[] sensMinValues, double[] sensMaxValues,
                                         string[] stringValues, string defaultValue,
                                         double sensFactor, double sensOffset,
                                         double physFactor, double physOffset,
                                         string unit)
            : base(offset, format, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, unit)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetPhysicalValue(BitConverter.ToDouble(rawValueBuffer, offset));
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToDouble(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    /// <summary>
    /// Works on values that are already doubles, with buffer offset 0 and an empty format and unit.
    /// It does not override GetPhysicalValue(byte[], int), so the base version reads through
    /// GetRawValue at bufferOffset.
    /// </summary>
    public class TransformationVtabNumeric : TransformationVtab
    {
        #region Constructors

        public TransformationVtabNumeric(double[] sensMinValues, double[] sensMaxValues,
                                         string[] stringValues, string defaultValue,
                                         double sensFactor, double sensOffset,
                                         double physFactor, double physOffset)
            : base(0, string.Empty, sensMinValues, sensMaxValues, stringValues,
                   defaultValue, sensFactor, sensOffset, physFactor, physOffset, string.Empty)
        {
        }

        #endregion

        #region From TransformationVtab

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToDouble(rawValueBuffer, bufferOffset);
        }

        #endregion
    }
}
