using System;
using System.Linq;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A field of TEDS data that the TEDS editor can change: where it lies (LSB first) and how
    /// it stores its value.
    /// </summary>
    public class EditableTedsProperty : IEditableTedsProperty
    {
        /// <summary>
        /// The characters of 5-bit text (IEEE 1451.4 Chr5); a character's code is its index.
        /// </summary>
        public static readonly char[] Char5Array = " ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_".ToCharArray();

        /// <summary>
        /// A field of the given width; for BINARY the codes 0 to 2^bitCount - 1 span minValue to
        /// maxValue (ConRes), for BINARYINTEGER the value is the code.
        /// </summary>
        public EditableTedsProperty(TedsEditableProperty property, TedsDataTypes dataType, uint bitCount, string unit = "", double minValue = 0, double maxValue = 0)
        {
            Property = property;
            DataType = dataType;
            BitCount = bitCount;
            Unit = unit;
            MinValue = minValue;
            MaxValue = dataType == TedsDataTypes.BINARYINTEGER ? (1ul << (int)bitCount) - 1 : maxValue;
        }

        public TedsEditableProperty Property { get; }
        public TedsDataTypes DataType { get; }
        public uint StartBit { get; internal set; }
        public uint BitCount { get; }
        public string Unit { get; }
        public double MinValue { get; }
        public double MaxValue { get; }

        private double Step => (MaxValue - MinValue) / ((1ul << (int)BitCount) - 1);

        public bool IsValidValue(double value)
        {
            if (DataType == TedsDataTypes.FLOAT)
                return !double.IsNaN(value) && Math.Abs(value) <= float.MaxValue;
            return value >= MinValue && value <= MaxValue;
        }

        /// <summary>
        /// The bits that store the value; ArgumentOutOfRangeException when the field cannot hold it.
        /// </summary>
        public ulong GetAsUInt64(double value)
        {
            if (!IsValidValue(value))
                throw new ArgumentOutOfRangeException(nameof(value), value, string.Format("{0} {1} is outside [{2} … {3}].", value, Unit, MinValue, MaxValue));
            switch (DataType)
            {
                case TedsDataTypes.FLOAT: return BitConverter.ToUInt32(BitConverter.GetBytes((float)value), 0);
                case TedsDataTypes.BINARY: return (ulong)Math.Round((value - MinValue) / Step);
                default: return (ulong)Math.Round(value);
            }
        }

        /// <summary>
        /// Chr5 text, the first character in the lowest bits; shorter text is padded with spaces.
        /// </summary>
        public ulong GetAsUInt64(string value)
        {
            if (value.Length > BitCount / 5 || value.Any(c => Array.IndexOf(Char5Array, c) < 0))
                throw new ArgumentException(string.Format("\"{0}\" does not fit {1} characters of 5 bits.", value, BitCount / 5));
            ulong bits = 0;
            for (int i = 0; i < value.Length; i++)
                bits |= (ulong)Array.IndexOf(Char5Array, value[i]) << (5 * i);
            return bits;
        }

        /// <summary>
        /// The value that the field holds in the data.
        /// </summary>
        public double GetValue(byte[] data)
        {
            ulong bits = GetBits(data);
            switch (DataType)
            {
                case TedsDataTypes.FLOAT: return BitConverter.ToSingle(BitConverter.GetBytes((uint)bits), 0);
                case TedsDataTypes.BINARY: return MinValue + bits * Step;
                default: return bits;
            }
        }

        /// <summary>
        /// The Chr5 text that the field holds in the data.
        /// </summary>
        public string GetText(byte[] data)
        {
            ulong bits = GetBits(data);
            var text = new char[BitCount / 5];
            for (int i = 0; i < text.Length; i++)
                text[i] = Char5Array[(bits >> (5 * i)) & 0x1F];
            return new string(text);
        }

        internal ulong GetBits(byte[] data)
        {
            ulong bits = 0;
            for (int i = 0; i < BitCount; i++)
                if ((data[(StartBit + i) / 8] & (1 << (int)((StartBit + i) % 8))) != 0)
                    bits |= 1ul << i;
            return bits;
        }
    }
}
