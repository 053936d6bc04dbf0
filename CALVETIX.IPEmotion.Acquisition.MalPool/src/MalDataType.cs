 /*
  * Describes one data type a module channel can use: its type, maximum size, binary value ranges
  * and a byte pattern that marks a missing value, all kept in the parameter store. When nothing is
  * stored, the getters derive defaults from the current DataType, so a value follows type changes
  * until it is written explicitly. The no-value pattern is persisted as hex text through
  * NoValueValueString. Static helpers convert between that text and bytes and supply the per-type
  * defaults.
  */
 using System;
using System.ComponentModel;
using CALVETIX.Shared.Types;
using Ipe = CALVETIX.Shared.Types;
using System.Xml.Serialization;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public class MalDataType : MalPoolObject
    {
        #region Parameter Names / Default

        /// <summary>
        /// Keys for the parameter store; they also serve as the XML attribute names.
        /// </summary>
        public const string PARAMETER_DATA_TYPE = "dataType";
        public const string PARAMETER_DATA_SIZE_MAX = "dataSizeMax";
        public const string PARAMETER_MIN_BINARY_MIN = "minBinaryMin";
        public const string PARAMETER_MAX_BINARY_MIN = "maxBinaryMin";
        public const string PARAMETER_MIN_BINARY_MAX = "minBinaryMax";
        public const string PARAMETER_MAX_BINARY_MAX = "maxBinaryMax";
        public const string PARAMETER_NO_VALUE_VALUE = "noValueValue";

        #endregion

        #region Properties / Methods

        [DisplayName("Datatype")]
        [ReadOnly(true)]
        [XmlAttribute(PARAMETER_DATA_TYPE)]
        public Ipe.DataType DataType
        {
            // The type is stored as an int and cast back; the default is UNDEFINED.
            get { return (Ipe.DataType)(int)GetValue(PARAMETER_DATA_TYPE, (int)Ipe.DataType.UNDEFINED); }
            set { ChangeValue(PARAMETER_DATA_TYPE, (int)value); }
        }

        [DisplayName("Size Maximum")]
        [ReadOnly(true)]
        [XmlAttribute(PARAMETER_DATA_SIZE_MAX)]
        public int DataSizeMax
        {
            get 
            {
                // Numeric types report their fixed size and TEXT a fixed 16, ignoring any stored
                // value; only the remaining types read the stored maximum, which defaults to 1.
                if (DataType.IsNumber())
                {
                    return DataType.GetDataSize();
                }
                else if (DataType == Ipe.DataType.TEXT)
                {
                    return 16;
                }
                else
                {
                    return GetValue(PARAMETER_DATA_SIZE_MAX, 1);
                }
            }
            set { ChangeValue(PARAMETER_DATA_SIZE_MAX, value); }
        }

        [Browsable(false)]
        [XmlAttribute(PARAMETER_MIN_BINARY_MIN)]
        public double MinBinaryMin
        {
            get 
            {
                if (HasValue(PARAMETER_MIN_BINARY_MIN))
                {
                    return (double)GetValue(PARAMETER_MIN_BINARY_MIN);
                }

                // Without a stored value the limit comes from the type itself through BinaryMin,
                // so it changes whenever DataType changes.
                return BinaryMinDefault(DataType);   
            }
            set 
            {
                // The comparison is made against the effective value, default included, so
                // assigning the current default stores nothing and the range keeps following
                // DataType; only a differing value is written.
                if (value == MinBinaryMin)
                {
                    return;
                }

                ChangeValue(PARAMETER_MIN_BINARY_MIN, value); 
            }
        }

        [Browsable(false)]
        [XmlAttribute(PARAMETER_MAX_BINARY_MIN)]
        public double MaxBinaryMin
        {
            get 
            {
                if (HasValue(PARAMETER_MAX_BINARY_MIN))
                {
                    return (double)GetValue(PARAMETER_MAX_BINARY_MIN);
                }

                return BinaryMinDefault(DataType);  
            }
            set 
            {
                // Same rule as MinBinaryMin: a value equal to the effective one, default included,
                // is not stored.
                if (value == MaxBinaryMin)
                {
                    return;
                }

                ChangeValue(PARAMETER_MAX_BINARY_MIN, value); 
            }
        }

        [Browsable(false)]
        [XmlAttribute(PARAMETER_MIN_BINARY_MAX)]
        public double MinBinaryMax
        {
            get 
            {
                if (HasValue(PARAMETER_MIN_BINARY_MAX))
                {
                    return (double)GetValue(PARAMETER_MIN_BINARY_MAX);
                }

                return BinaryMaxDefault(DataType);
            }
            set 
            {
                // Same rule: the type default from BinaryMax is written only once a different
                // value is assigned.
                if (value == MinBinaryMax)
                {
                    return;
                }

                ChangeValue(PARAMETER_MIN_BINARY_MAX, value); 
            }
        }

        [Browsable(false)]
        [XmlAttribute(PARAMETER_MAX_BINARY_MAX)]
        public double MaxBinaryMax
        {
            get 
            {
                if (HasValue(PARAMETER_MAX_BINARY_MAX))
                {
                    return (double)GetValue(PARAMETER_MAX_BINARY_MAX);
                }

                return BinaryMaxDefault(DataType); 
            }
            set 
            {
                // Same rule: an unchanged value is skipped, so the type default is kept.
                if (value == MaxBinaryMax)
                {
                    return;
                }

                ChangeValue(PARAMETER_MAX_BINARY_MAX, value); 
            }
        }

        /// <summary>
        /// Excluded from XML; the pattern is written as the NoValueValueString attribute instead,
        /// and the getter falls back to the type's default pattern.
        /// </summary>
        [Browsable(false)]
        [IPEmotionVisible(false)]
        [XmlIgnoreAttribute]
        public byte[] NoValueValue
        {
            get 
            {
                if (HasValue(PARAMETER_NO_VALUE_VALUE))
                {
                    return (byte[])GetValue(PARAMETER_NO_VALUE_VALUE);
                }

                return NoValueDefault(DataType);
            }
            set { ChangeValue(PARAMETER_NO_VALUE_VALUE, value); }
        }

        /// <summary>
        /// Holds the hex text as last entered or rebuilt; when it is null or empty, the getter
        /// formats the current bytes instead.
        /// </summary>
        string noValueValueString;

        [IPEmotionVisible(false)]
        [DisplayName("No Value")]
        [XmlAttribute(PARAMETER_NO_VALUE_VALUE)]
        public string NoValueValueString
        {
            get 
            {
                if (!String.IsNullOrEmpty(noValueValueString))
                {
                    return noValueValueString;
                }
                return ByteArrayToString(NoValueValue);
            }
            set 
            {
                // Parsing happens before the cache is updated, so invalid text throws and leaves
                // both the bytes and the cached text as they were.
                NoValueValue = ByteArrayFromString(value);
                // The text is cached as typed; for example, "0aff" stays lower case until
                // BuildRuntimeData reformats it as "0AFF".
                noValueValueString = value;
            }
        }

        public void BuildRuntimeData()
        {
            // Rebuilds the cached text from the effective bytes, whether stored or the type
            // default, in upper-case hex form.
            noValueValueString = ByteArrayToString(NoValueValue);
        }


        public static Ipe.DataType GetDataType(String dataTypeName)
        {
            return Ipe.DataTypeExtension.GetDataType(dataTypeName);
        }

        public static String GetDataTypeName(Ipe.DataType dataType)
        {
            return dataType.GetDataTypeName();
        }

        public static double BinaryMinDefault(Ipe.DataType dataType)
        {
            return dataType.BinaryMin();
        }

        public static double BinaryMaxDefault(Ipe.DataType dataType)
        {
            return dataType.BinaryMax();
        }   

        /// <summary>
        /// Each call returns a new array, so callers may modify it; any type not listed, UNDEFINED
        /// included, gets an empty array.
        /// </summary>
        public static Byte[] NoValueDefault(Ipe.DataType dataType)
        {
            switch (dataType)
            {
                case Ipe.DataType.INT8: return new Byte[] { 0x80 };
                case Ipe.DataType.INT16: return new Byte[] { 0x00, 0x80 };
                case Ipe.DataType.U_INT8: return new Byte[] { 0x00 };
                case Ipe.DataType.BIT: return new Byte[] { 0x00 };
                case Ipe.DataType.INT32: return new Byte[] { 0x00, 0x00, 0x00, 0x80 }; ;
                case Ipe.DataType.U_INT16: return new Byte[] { 0x00, 0x00 };
                case Ipe.DataType.INT64: return new Byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x80 };
                case Ipe.DataType.U_INT32: return new Byte[] { 0x00, 0x00, 0x00, 0x00 };
                case Ipe.DataType.U_INT64: return new Byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                case Ipe.DataType.TIME32: return new Byte[] { 0xFF, 0xFF, 0xFF, 0x7F }; ;
                case Ipe.DataType.TIME64: return new Byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x7F }; ;
                case Ipe.DataType.TEXT: return new Byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};
            }

            return new Byte[] { };
        }

        public static byte[] ByteArrayFromString(string hexString)
        {
            // With no limit, the whole string is converted.
            return  ByteArrayFromString(hexString, Int32.MaxValue);
        }

        public static byte[] ByteArrayFromString(string hexString, Int32 maxSize)
        {
            // Null input gives null, while an empty string passes the checks below and gives an
            // empty array.
            if (hexString == null)
            {
                return null;
            }

            Int32 remainder;
            // Two hex digits make one byte; an odd length such as "0A1" throws before any parsing.
            Int32 size = Math.DivRem(hexString.Length, 2, out remainder);

            if (remainder != 0)
            {
                throw new ParameterValueInvalidException(Properties.Resources.NO_VALUE_VALUE_SIZE);
            }

            // Longer input is cut to maxSize bytes, and the characters beyond the cut are not
            // checked; e.g. "0A1B" with maxSize 1 gives { 0x0A }.
            if (size > maxSize)
            {
                size = maxSize;
            }

            Byte[] data = new byte[size];

            for (int i = 0; i < size; i++)
            {
                // Each pair is parsed as hex; a pair such as "0G" fails and throws the format
                // exception.
                if (!Byte.TryParse(hexString.Substring(i * 2, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out data[i]))
                {
                    throw new ParameterValueInvalidException(Properties.Resources.NO_VALUE_VALUE_FORMAT);
                }
            }

            return data;
        }

        public static string ByteArrayToString(Byte[] data)
        {
            if (data == null)
            {
                // Null gives an empty string, not null.
                return String.Empty;
            }

            String hexString = String.Empty;

            foreach (Byte b in data)
            {
                // Two upper-case digits per byte, e.g. { 0x0A, 0xFF } becomes "0AFF", which
                // ByteArrayFromString reads back to the same bytes.
                hexString += b.ToString("X2");
            }

            return hexString;
        }


        #endregion
    }
}
