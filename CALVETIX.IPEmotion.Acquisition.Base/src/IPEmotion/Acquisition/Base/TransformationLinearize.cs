/*
 * Converts raw channel samples to physical values through an interpolation table, with one
 * subclass per way the raw value is stored in a byte buffer. Each typed subclass decodes its
 * value, scales it with the sensor factor and offset into a sensor value, and passes that to
 * GetLinearizedValue, which interpolates between neighbouring table points. GetRawValue(double)
 * runs the same path backwards, through GetSensorValue and then the inverse scaling. The state
 * shared by these methods is set in the constructor: two parallel tables, the sensor factor and
 * offset, and a display unit.
 */
using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public abstract class TransformationLinearize : Transformation
    {
        /// <summary>
        /// Unit text for display, stored with a leading space, or null when no unit was given.
        /// string.Format renders null as nothing, so GetDisplayValue then adds no suffix. Example:
        /// unit "V" turns "12.5" into "12.5 V".
        /// </summary>
        protected string displayUnit = null;

        /// <summary>
        /// Parallel tables in which sensorValues[i] maps to physicalValues[i]. GetLinearizedValue
        /// expects sensorValues in ascending order with at least one entry. The constructor keeps
        /// the caller's arrays by reference.
        /// </summary>
        protected double[] sensorValues = null;
        protected double[] physicalValues = null;
        /// <summary>
        /// Sensor value = raw * sensorFactor + sensorOffset; this scaling is applied before any
        /// table lookup.
        /// </summary>
        protected double sensorFactor = 0.0;
        protected double sensorOffset = 0.0;

        /// <summary>
        /// Stores tables and scaling as given; nothing here checks for null, equal lengths or
        /// order.
        /// </summary>
        protected TransformationLinearize(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format)
        {
            sensorValues = sensValues;
            physicalValues = physValues;
            sensorFactor = sensFactor;
            sensorOffset = sensOffset;
            if (!string.IsNullOrEmpty(unit))
            {
                displayUnit = " " + unit;
            }
        }

        #region Override Methods

        /// <summary>
        /// Gives the returned object its own copies of both tables, so element changes in one
        /// object do not show in the other. A null table makes this throw NullReferenceException.
        /// </summary>
        public override Object Clone()
        {
            TransformationLinearize transformation = (TransformationLinearize)base.Clone();
            transformation.sensorValues = (double[])sensorValues.Clone();
            transformation.physicalValues = (double[])physicalValues.Clone();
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
        /// Returns the live array, so a caller's element writes change this transformation.
        /// </summary>
        public double[] InterpolationTableSensorValues
        {
            get { return sensorValues; }
        }

        public double[] InterpolationTablePhysicalValues
        {
            get { return physicalValues; }
        }

        #endregion

        #region From Transformation

        /// <summary>
        /// The mode is fixed, and the setter discards any value.
        /// </summary>
        public override TransformationMode TransformationMode
        {
            get { return TransformationMode.InterpolationTable; }
            set { }
        }

        /// <summary>
        /// Objects of any two linearize subclasses are equal when the sensor factor, the sensor
        /// offset and every table entry match under exact double comparison. Any other type gives
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            TransformationLinearize transformation = obj as TransformationLinearize;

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

            // If the simple comparison succeeded, check all the sample points

            if ((sensorValues.Length != transformation.sensorValues.Length) ||
                (physicalValues.Length != transformation.physicalValues.Length))
            {
                return false;
            }

            // The length check above keeps these indexes into the other object's tables in range.
            for (int i = 0; i < sensorValues.Length; i++)
            {
                if (sensorValues[i] != transformation.InterpolationTableSensorValues[i])
                {
                    return false;
                }
            }

            for (int i = 0; i < physicalValues.Length; i++)
            {
                if (physicalValues[i] != transformation.InterpolationTablePhysicalValues[i])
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
        /// Piecewise-linear lookup. Values at or below the first sensor point clamp to the first
        /// physical value, and values above the last point clamp to the last one. Otherwise the
        /// first point i with sensorValues[i] &gt;= value closes the segment that starts at point
        /// i-1. Example with sensor {0, 10, 20} and physical {0, 100, 150}: input 15 uses points 1
        /// and 2, giving (150-100)/(20-10)*(15-10)+100 = 125; input -5 gives 0, and input 30 gives
        /// 150.
        /// </summary>
        protected double GetLinearizedValue(double sensorValue)
        {
            // Every comparison with NaN is false, so without this test NaN would fail every check
            // below and come out as the last physical value.
            if (double.IsNaN(sensorValue))
            {
                return double.NaN;
            }

            // An empty table throws IndexOutOfRangeException here. A one-point table returns its
            // single physical value for every input that is not NaN.
            if (sensorValue <= sensorValues[0])
            {
                return physicalValues[0];
            }

            for (int i = 1; i < sensorValues.Length; i++)
            {
                if (sensorValues[i] >= sensorValue)
                {
                    // This branch is reached only when sensorValues[i-1] < sensorValue <=
                    // sensorValues[i], because the earlier tests failed. In an ascending table the
                    // divisor is therefore positive.
                    return (((physicalValues[i] - physicalValues[i - 1]) /
                            (sensorValues[i] - sensorValues[i - 1])) *
                            (sensorValue - sensorValues[i - 1])) +
                            physicalValues[i - 1];
                }
            }

            return physicalValues[physicalValues.Length - 1];
        }

        /// <summary>
        /// Example: raw 200 with sensorFactor 0.05 and sensorOffset 0 gives sensor value 10, which
        /// then goes through the table.
        /// </summary>
        public override double GetPhysicalValue(double rawValue)
        {
            return GetLinearizedValue((rawValue * sensorFactor) + sensorOffset);
        }

        /// <summary>
        /// Parses the text as a plain number in the current culture and returns it as the physical
        /// value without using the table or the scaling. Text that does not parse gives NaN.
        /// </summary>
        public override double GetPhysicalValue(string displayValue)
        {
            double result = 0.0;
            if (!double.TryParse(displayValue, out result))
            {
                return double.NaN;
            }

            return result;
        }

        /// <summary>
        /// Calls the base formatter without the unit so that the unit is appended once, here, from
        /// displayUnit.
        /// </summary>
        public override string GetDisplayValue(byte[] rawValueBuffer, bool formatWithUnit)
        {
            if (formatWithUnit)
            {
                return string.Format("{0}{1}", base.GetDisplayValue(rawValueBuffer, false), displayUnit);
            }

            return base.GetDisplayValue(rawValueBuffer, false);
        }

        /// <summary>
        /// Inverse lookup. Each segment is tested in both directions, so the physical table may
        /// rise or fall, and the first segment that holds the value wins. Values outside every
        /// segment give NaN instead of being clamped. Example with physical {100, 0} and sensor {0,
        /// 10}: input 25 takes the decreasing branch, (10-0)/(0-100)*(25-100)+0 = 7.5.
        /// </summary>
        protected double GetSensorValue(double physicalValue)
        {
            for (int i = 1; i < physicalValues.Length; i++)
            {
                // Decreasing order
                if (physicalValues[i - 1] >= physicalValue && physicalValues[i] <= physicalValue)
                {
                    return (((sensorValues[i] - sensorValues[i - 1]) /
                            (physicalValues[i] - physicalValues[i - 1])) *
                            (physicalValue - physicalValues[i - 1])) +
                            sensorValues[i - 1];
                }

                // Increasing order
                if (physicalValues[i - 1] <= physicalValue && physicalValues[i] >= physicalValue)
                {
                    return (((sensorValues[i] - sensorValues[i - 1]) /
                            (physicalValues[i] - physicalValues[i - 1])) *
                            (physicalValue - physicalValues[i - 1])) +
                            sensorValues[i - 1];
                }
            }

            // Reached for values outside the physical range, for NaN, and for tables with fewer
            // than two points.
            return double.NaN;
        }

        /// <summary>
        /// Table lookup first, then the scaling is undone. Example with sensorFactor 0.05 and
        /// sensorOffset 0: sensor value 10 gives raw 200. A zero sensorFactor makes the division
        /// yield infinity or NaN.
        /// </summary>
        public override double GetRawValue(double physicalValue)
        {
            double sensorValue = GetSensorValue(physicalValue);

            // NaN from an unbracketed value is passed on without being scaled.
            if (double.IsNaN(sensorValue))
            {
                return double.NaN;
            }

            return (sensorValue - sensorOffset) / sensorFactor;
        }

        #endregion
    }

    /// <summary>
    /// Takes the whole byte at the offset as an unsigned value from 0 to 255. GetRawValue reads at
    /// the stored bufferOffset, and GetPhysicalValue reads at the offset argument.
    /// </summary>
    public class TransformationLinearizeBit : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeBit(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format, sensValues, physValues, sensFactor, sensOffset, unit)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetLinearizedValue((rawValueBuffer[offset] * SensorFactor) + SensorOffset);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return rawValueBuffer[bufferOffset];
        }

        #endregion
    }

    /// <summary>
    /// Reinterprets the byte as signed, so byte 200 becomes -56 before scaling.
    /// </summary>
    public class TransformationLinearizeInt8 : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeInt8(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format, sensValues, physValues, sensFactor, sensOffset, unit)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetLinearizedValue(((sbyte)rawValueBuffer[offset] * SensorFactor) + SensorOffset);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return (sbyte)rawValueBuffer[bufferOffset];
        }

        #endregion
    }

    public class TransformationLinearizeUInt8 : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeUInt8(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format, sensValues, physValues, sensFactor, sensOffset, unit)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetLinearizedValue((rawValueBuffer[offset] * SensorFactor) + SensorOffset);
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
    public class TransformationLinearizeInt16 : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeInt16(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format, sensValues, physValues, sensFactor, sensOffset, unit)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetLinearizedValue((BitConverter.ToInt16(rawValueBuffer, offset) * SensorFactor) + SensorOffset);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToInt16(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    public class TransformationLinearizeUInt16 : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeUInt16(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format, sensValues, physValues, sensFactor, sensOffset, unit)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetLinearizedValue((BitConverter.ToUInt16(rawValueBuffer, offset) * SensorFactor) + SensorOffset);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToUInt16(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    public class TransformationLinearizeInt32 : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeInt32(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format, sensValues, physValues, sensFactor, sensOffset, unit)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetLinearizedValue((BitConverter.ToInt32(rawValueBuffer, offset) * SensorFactor) + SensorOffset);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToInt32(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    public class TransformationLinearizeUInt32 : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeUInt32(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format, sensValues, physValues, sensFactor, sensOffset, unit)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetLinearizedValue((BitConverter.ToUInt32(rawValueBuffer, offset) * SensorFactor) + SensorOffset);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToUInt32(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    public class TransformationLinearizeInt64 : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeInt64(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format, sensValues, physValues, sensFactor, sensOffset, unit)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetLinearizedValue((BitConverter.ToInt64(rawValueBuffer, offset) * SensorFactor) + SensorOffset);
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
    public class TransformationLinearizeUInt64 : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeUInt64(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format, sensValues, physValues, sensFactor, sensOffset, unit)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetLinearizedValue((BitConverter.ToUInt64(rawValueBuffer, offset) * SensorFactor) + SensorOffset);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToUInt64(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    /// <summary>
    /// The single-precision value is widened to double before scaling.
    /// </summary>
    public class TransformationLinearizeFloat32 : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeFloat32(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format, sensValues, physValues, sensFactor, sensOffset, unit)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetLinearizedValue((BitConverter.ToSingle(rawValueBuffer, offset) * SensorFactor) + SensorOffset);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return (double)BitConverter.ToSingle(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    public class TransformationLinearizeFloat64 : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeFloat64(int offset, string format, double[] sensValues, double[] physValues, double sensFactor, double sensOffset, string unit)
            : base(offset, format, sensValues, physValues, sensFactor, sensOffset, unit)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            return GetLinearizedValue((BitConverter.ToDouble(rawValueBuffer, offset) * SensorFactor) + SensorOffset);
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToDouble(rawValueBuffer, bufferOffset);
        }

        #endregion
    }

    /// <summary>
    /// Works on values that are already doubles, with buffer offset 0 and an empty format and unit,
    /// so displayUnit stays null.
    /// </summary>
    public class TransformationLinearizeNumeric : TransformationLinearize
    {
        #region Constructors

        public TransformationLinearizeNumeric(double[] sensValues, double[] physValues, double sensFactor, double sensOffset)
            : base(0, string.Empty, sensValues, physValues, sensFactor, sensOffset, string.Empty)
        {
        }

        #endregion

        #region From TransformationLinearize

        public override double GetPhysicalValue(byte[] rawValueBuffer, int offset)
        {
            // Unlike the typed variants, this passes the decoded double to the table as the sensor
            // value without the sensor factor and offset. The inherited GetPhysicalValue(double)
            // and GetRawValue(double) still apply them.
            return GetLinearizedValue(BitConverter.ToDouble(rawValueBuffer, offset));
        }

        public override double GetRawValue(byte[] rawValueBuffer)
        {
            return BitConverter.ToDouble(rawValueBuffer, bufferOffset);
        }

        #endregion
    }
}
