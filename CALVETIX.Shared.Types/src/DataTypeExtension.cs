using System;
using System.Globalization;

namespace CALVETIX.Shared.Types
{
    public static class DataTypeExtension
    {
        /// <summary>
        /// Size of one traffic record: type and DLC bytes, the payload, then flags, interface and
        /// identifier in the last six bytes. FlexRay records take 262 bytes, CAN FD records 72,
        /// all others 16.
        /// </summary>
        public static int GetTrafficMessageSize(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.FLEXRAY_TRAFFIC:
                case DataType.FlexrayDynamic:
                case DataType.FlexrayTrafficDataRingbuffer:
                    return 262;
                case DataType.CAN_FD_TRAFFIC:
                case DataType.Can2:
                case DataType.SimOut:
                case DataType.CanIfCtrlTx:
                case DataType.CanIfCtrlRx:
                    return 72;
                default:
                    return 16;
            }
        }

        /// <summary>
        /// Payload bytes of one traffic record: 254, 64 or 8.
        /// </summary>
        public static int GetTrafficPayloadMessageSize(this DataType dataType)
        {
            return dataType.GetTrafficMessageSize() - 8;
        }

        /// <summary>
        /// Size in bytes of one value of a numeric data type; 0 for all others.
        /// </summary>
        public static int GetDataSize(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.BIT:
                case DataType.U_INT8:
                case DataType.INT8:
                    return 1;
                case DataType.U_INT16:
                case DataType.INT16:
                    return 2;
                case DataType.U_INT32:
                case DataType.INT32:
                case DataType.FLOAT32:
                    return 4;
                case DataType.U_INT64:
                case DataType.INT64:
                case DataType.FLOAT64:
                    return 8;
                case DataType.FLOAT96:
                    return 12;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// True for the numeric data types, those with a value size.
        /// </summary>
        public static bool IsNumber(this DataType dataType)
        {
            return dataType.GetDataSize() > 0;
        }

        public static bool IsFloat(this DataType dataType)
        {
            return dataType == DataType.FLOAT32 || dataType == DataType.FLOAT64 || dataType == DataType.FLOAT96;
        }

        public static bool IsInteger(this DataType dataType)
        {
            return dataType.IsNumber() && !dataType.IsFloat();
        }

        /// <summary>
        /// True for digital (on/off) signals.
        /// </summary>
        public static bool IsDio(this DataType dataType)
        {
            return dataType == DataType.BIT;
        }

        public static bool IsText(this DataType dataType)
        {
            return dataType == DataType.TEXT || dataType == DataType.TEXT_FIXED;
        }

        public static bool IsPicture(this DataType dataType)
        {
            return dataType == DataType.PICTURE;
        }

        /// <summary>
        /// True for the bus traffic records: CAN, CAN FD, FlexRay, LIN and Ethernet in each layout.
        /// </summary>
        public static bool IsTraffic(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.CAN_TRAFFIC:
                case DataType.CAN_FD_TRAFFIC:
                case DataType.FLEXRAY_TRAFFIC:
                case DataType.LIN_TRAFFIC:
                case DataType.ETH_TRAFFIC:
                case DataType.Can2:
                case DataType.Lin2:
                case DataType.FlexrayDynamic:
                case DataType.FlexrayTrafficDataRingbuffer:
                case DataType.CanExt:
                case DataType.CanFdExt:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsNumberSigned(this DataType dataType)
        {
            return dataType == DataType.INT8 || dataType == DataType.INT16 || dataType == DataType.INT32 || dataType == DataType.INT64;
        }

        /// <summary>
        /// Localized display name; types without a name get the undefined text.
        /// </summary>
        public static string GetDataTypeName(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.BIT: return Properties.Resources.DATA_TYPE_BIT;
                case DataType.U_INT8: return Properties.Resources.DATA_TYPE_UINT8;
                case DataType.INT8: return Properties.Resources.DATA_TYPE_INT8;
                case DataType.U_INT16: return Properties.Resources.DATA_TYPE_UINT16;
                case DataType.INT16: return Properties.Resources.DATA_TYPE_INT16;
                case DataType.U_INT32: return Properties.Resources.DATA_TYPE_UINT32;
                case DataType.INT32: return Properties.Resources.DATA_TYPE_INT32;
                case DataType.U_INT64: return Properties.Resources.DATA_TYPE_UINT64;
                case DataType.INT64: return Properties.Resources.DATA_TYPE_INT64;
                case DataType.FLOAT32: return Properties.Resources.DATA_TYPE_FLOAT;
                case DataType.FLOAT64: return Properties.Resources.DATA_TYPE_DOUBLE;
                case DataType.TEXT: return Properties.Resources.DATA_TYPE_TEXT;
                case DataType.TEXT_FIXED: return Properties.Resources.DATA_TYPE_TEXT_FIXED;
                case DataType.BLOCK: return Properties.Resources.DATA_TYPE_BLOCK;
                case DataType.BLOCK_FIXED: return Properties.Resources.DATA_TYPE_BLOCK_FIXED;
                default: return Properties.Resources.DATA_TYPE_UNDEFINED;
            }
        }

        /// <summary>
        /// Inverse of GetDataTypeName; an unknown name gives UNDEFINED.
        /// </summary>
        public static DataType GetDataType(string dataTypeName)
        {
            foreach (DataType dataType in Enum.GetValues(typeof(DataType)))
            {
                // The types without a name of their own share the undefined text, which stands for UNDEFINED.
                if (dataType.GetDataTypeName() == dataTypeName && dataTypeName != Properties.Resources.DATA_TYPE_UNDEFINED)
                    return dataType;
            }
            return DataType.UNDEFINED;
        }

        /// <summary>
        /// Smallest raw value of a numeric data type; 0 for all others.
        /// </summary>
        public static double BinaryMin(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.INT8: return sbyte.MinValue;
                case DataType.INT16: return short.MinValue;
                case DataType.INT32: return int.MinValue;
                case DataType.INT64: return long.MinValue;
                case DataType.FLOAT32: return float.MinValue;
                case DataType.FLOAT64: return double.MinValue;
                default: return 0;
            }
        }

        /// <summary>
        /// Largest raw value of a numeric data type; 0 for all others.
        /// </summary>
        public static double BinaryMax(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.BIT: return 1;
                case DataType.U_INT8: return byte.MaxValue;
                case DataType.INT8: return sbyte.MaxValue;
                case DataType.U_INT16: return ushort.MaxValue;
                case DataType.INT16: return short.MaxValue;
                case DataType.U_INT32: return uint.MaxValue;
                case DataType.INT32: return int.MaxValue;
                case DataType.U_INT64: return ulong.MaxValue;
                case DataType.INT64: return long.MaxValue;
                case DataType.FLOAT32: return float.MaxValue;
                case DataType.FLOAT64: return double.MaxValue;
                default: return 0;
            }
        }

        /// <summary>
        /// Numeric types know every no-value kind; NaN only the floating point ones.
        /// </summary>
        public static bool HasNoValueType(this DataType dataType, NoValueType noValueType)
        {
            if (!dataType.IsNumber() || noValueType == NoValueType.UNKNOWN)
                return false;
            return noValueType != NoValueType.NaN || dataType.IsFloat();
        }

        /// <summary>
        /// The no-value value of a data type as text: from a no-value kind, or a number given as
        /// text, which must be written with the characters of a number and lie in the type's range.
        /// A channel without a no-value value (empty text) keeps it empty.
        /// </summary>
        public static string GetNoValueValueAsString(string value, DataType dataType)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            NoValueType noValueType;
            if (Enum.TryParse(value, out noValueType) && Enum.IsDefined(typeof(NoValueType), noValueType))
            {
                switch (noValueType)
                {
                    case NoValueType.FullScaleNegative: return dataType.BinaryMin().ToString(CultureInfo.InvariantCulture);
                    case NoValueType.Thero: return "0";
                    case NoValueType.FullScalePositive: return dataType.BinaryMax().ToString(CultureInfo.InvariantCulture);
                    case NoValueType.NaN: return double.NaN.ToString(CultureInfo.InvariantCulture);
                }
            }
            double number;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                throw new ApplicationException(Properties.Resources.WRONG_CHARACTERS);
            if (number < dataType.BinaryMin() || number > dataType.BinaryMax())
                throw new ApplicationException(Properties.Resources.WRONG_SIZE);
            return value;
        }

        /// <summary>
        /// The no-value bytes of a channel as the number they stand for in its data type, e.g.
        /// FF FF in U_INT16 as "65535"; empty when there are too few bytes.
        /// </summary>
        public static string GetNoValueString(DataType dataType, byte[] noValue)
        {
            if (noValue == null || noValue.Length < dataType.GetDataSize())
                return string.Empty;
            switch (dataType)
            {
                case DataType.INT8: return ((sbyte)noValue[0]).ToString(CultureInfo.InvariantCulture);
                case DataType.INT16: return BitConverter.ToInt16(noValue, 0).ToString(CultureInfo.InvariantCulture);
                case DataType.U_INT16: return BitConverter.ToUInt16(noValue, 0).ToString(CultureInfo.InvariantCulture);
                case DataType.INT32: return BitConverter.ToInt32(noValue, 0).ToString(CultureInfo.InvariantCulture);
                case DataType.U_INT32: return BitConverter.ToUInt32(noValue, 0).ToString(CultureInfo.InvariantCulture);
                case DataType.INT64: return BitConverter.ToInt64(noValue, 0).ToString(CultureInfo.InvariantCulture);
                case DataType.U_INT64: return BitConverter.ToUInt64(noValue, 0).ToString(CultureInfo.InvariantCulture);
                case DataType.FLOAT32: return BitConverter.ToSingle(noValue, 0).ToString(CultureInfo.InvariantCulture);
                case DataType.FLOAT64: return BitConverter.ToDouble(noValue, 0).ToString(CultureInfo.InvariantCulture);
                default: return noValue[0].ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
