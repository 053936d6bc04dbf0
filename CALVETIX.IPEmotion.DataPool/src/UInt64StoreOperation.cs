/*
 * Converts 64-bit unsigned samples between raw bytes, doubles, longs and index-based implicit
 * values for the value stores. Byte conversions go through pointers, so they use the machine's
 * native byte order.
 */
using System;

namespace CALVETIX.IPEmotion.DataPool
{
    public struct UInt64StoreOperation : IStoreTypeOperation<ulong>
    {
        public unsafe byte[] ConvertStoreTypeToBinary(ulong value)
        {
            var result = new byte[8];
            fixed (byte* valPtr = &result[0])
                *((long*) valPtr) = (long) value;
            return result;
        }

        public unsafe ulong ConvertBinaryToStoreType(byte[] value)
        {
            fixed (byte* valPtr = &value[0])
                return (ulong) *((long*) valPtr);
        }

        public unsafe ulong ConvertBinaryToStoreType(byte[] value, ulong mask, int shift, ulong signBitMask)
        {
            // Passes zero in place of signBitMask, so Transform never sign-extends and the masked,
            // shifted field is returned as is.
            fixed (byte* valPtr = &value[0])
                return ValueStoreHelper.Transform(valPtr, mask, shift, 0UL);
        }

        public unsafe ulong ConvertBinaryToStoreType(byte[] value, ulong mask, int shift)
        {
            fixed (byte* valPtr = &value[0])
            {
                var longVal = (ulong) (*(long*) valPtr);

                if (mask != 0L)
                    longVal = (longVal & mask) >> shift;
                else
                    longVal >>= shift;
                return *&longVal;
            }
        }

        public ulong ConvertDoubleToStoreType(double value)
        {
            // Rounds half up. The checked cast throws OverflowException for NaN, negative results,
            // or anything at or above 2^64.
            return checked((ulong) Math.Floor(value + 0.5));
        }

        public ulong ConvertLongToStoreType(long value)
        {
            // The cast is unchecked, so -1 gives 18446744073709551615.
            return (ulong) value;
        }

        public double ConvertStoreTypeToDouble(ulong value)
        {
            return value;
        }

        public long ConvertStoreTypeToLong(ulong value)
        {
            // The cast is unchecked, so values above long.MaxValue come out negative; for example,
            // 2^63 gives long.MinValue.
            return (long) value;
        }

        public int SizeOfStoreType()
        {
            return 8;
        }

        public ulong ImplicitCalculation(int index, ulong baseValue, ulong incrementValue)
        {
            // The product wraps modulo 2^64. For example, base 10, index 3 and increment 5 give
            // 25.
            return baseValue + (ulong) index*incrementValue;
        }

        public byte[] IntrinsicBinaryNoValueValue
        {
            get { return null; }
        }
    }
}
