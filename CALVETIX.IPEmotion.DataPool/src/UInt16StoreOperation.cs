/*
 * Converts 16-bit unsigned samples between raw bytes, doubles, longs and index-based implicit
 * values for the value stores. Byte conversions go through pointers, so they use the machine's
 * native byte order.
 */
using System;

namespace CALVETIX.IPEmotion.DataPool
{
    public struct UInt16StoreOperation : IStoreTypeOperation<ushort>
    {
        public unsafe byte[] ConvertStoreTypeToBinary(ushort value)
        {
            var result = new byte[2];
            fixed (byte* valPtr = &result[0])
                *((ushort*) valPtr) = value;
            return result;
        }

        /// <summary>
        /// Reads the first two bytes of the array. An empty array throws at value[0].
        /// </summary>
        public unsafe ushort ConvertBinaryToStoreType(byte[] value)
        {
            fixed (byte* valPtr = &value[0])
                return *((ushort*) valPtr);
        }

        /// <summary>
        /// Passes zero in place of signBitMask, so Transform never sign-extends. The cast then
        /// keeps the low 16 bits.
        /// </summary>
        public unsafe ushort ConvertBinaryToStoreType(byte[] value, ulong mask, int shift, ulong signBitMask)
        {
            fixed (byte* valPtr = &value[0])
                return (ushort) ValueStoreHelper.Transform(valPtr, mask, shift, 0UL);
        }

        /// <summary>
        /// Reads eight bytes. For example, mask 0x0FF0, shift 4 and a raw value of 0x1234 give
        /// (0x1234 &amp; 0x0FF0) &gt;&gt; 4 = 0x23. A zero mask means shift only.
        /// </summary>
        public unsafe ushort ConvertBinaryToStoreType(byte[] value, ulong mask, int shift)
        {
            fixed (byte* valPtr = &value[0])
            {
                var longVal = (ulong) (*(long*) valPtr);

                if (mask != 0L)
                    longVal = (longVal & mask) >> shift;
                else
                    longVal >>= shift;
                // Takes the first two bytes of the 64-bit result, which are its low 16 bits on a
                // little-endian machine.
                return *((ushort*) &longVal);
            }
        }

        public ushort ConvertDoubleToStoreType(double value)
        {
            // Rounds half up, then the checked cast throws OverflowException for NaN or results
            // outside 0..65535. For example, 2.5 gives 3, -0.4 gives 0, and -0.6 floors to -1 and
            // throws.
            return checked((ushort) Math.Floor(value + 0.5));
        }

        public ushort ConvertLongToStoreType(long value)
        {
            // The cast is unchecked, so only the low 16 bits survive: 70000 gives 4464 and -1
            // gives 65535.
            return (ushort) value;
        }

        public double ConvertStoreTypeToDouble(ushort value)
        {
            return value;
        }

        public long ConvertStoreTypeToLong(ushort value)
        {
            return value;
        }

        public int SizeOfStoreType()
        {
            return 2;
        }

        public ushort ImplicitCalculation(int index, ushort baseValue, ushort incrementValue)
        {
            // Computed in int and then truncated. For example, base 65530, index 3 and increment 4
            // give 65542, which is stored as 6.
            return (ushort) (baseValue + index * incrementValue);
        }

        public byte[] IntrinsicBinaryNoValueValue
        {
            get { return null; }
        }
    }
}
