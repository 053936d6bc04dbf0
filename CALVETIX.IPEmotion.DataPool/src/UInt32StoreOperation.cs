/*
 * Converts 32-bit unsigned samples between raw bytes, doubles, longs and index-based implicit
 * values for the value stores. Byte conversions go through pointers, so they use the machine's
 * native byte order.
 */
using System;

namespace CALVETIX.IPEmotion.DataPool
{
    public struct UInt32StoreOperation : IStoreTypeOperation<uint>
    {
        public unsafe byte[] ConvertStoreTypeToBinary(uint value)
        {
            var result = new byte[4];
            // Writing through an int pointer stores the same four-byte bit pattern as the uint.
            fixed (byte* valPtr = &result[0])
                *((int*) valPtr) = (int) value;
            return result;
        }

        public unsafe uint ConvertBinaryToStoreType(byte[] value)
        {
            fixed (byte* valPtr = &value[0])
                return *((uint*) valPtr);
        }

        /// <summary>
        /// Passes zero in place of signBitMask, so Transform never sign-extends. The cast then
        /// keeps the low 32 bits.
        /// </summary>
        public unsafe uint ConvertBinaryToStoreType(byte[] value, ulong mask, int shift, ulong signBitMask)
        {
            fixed (byte* valPtr = &value[0])
                return (uint) ValueStoreHelper.Transform(valPtr, mask, shift, 0UL);
        }

        /// <summary>
        /// Reads eight bytes and applies the mask, then the shift. A zero mask means shift only, so
        /// mask 0 with shift 8 simply drops the lowest byte.
        /// </summary>
        public unsafe uint ConvertBinaryToStoreType(byte[] value, ulong mask, int shift)
        {
            fixed (byte* valPtr = &value[0])
            {
                var longVal = (ulong) (*(long*) valPtr);

                if (mask != 0L)
                    longVal = (longVal & mask) >> shift;
                else
                    longVal >>= shift;
                return *((uint*) &longVal);
            }
        }

        public uint ConvertDoubleToStoreType(double value)
        {
            // Rounds half up, then the checked cast throws OverflowException for NaN or results
            // outside 0..4294967295. For example, 7.5 gives 8 and -0.6 throws.
            return checked((uint) Math.Floor(value + 0.5));
        }

        public uint ConvertLongToStoreType(long value)
        {
            // The cast is unchecked and keeps the low 32 bits: -1 gives 4294967295 and 4294967301
            // gives 5.
            return (uint) value;
        }

        public double ConvertStoreTypeToDouble(uint value)
        {
            return value;
        }

        public long ConvertStoreTypeToLong(uint value)
        {
            return value;
        }

        public int SizeOfStoreType()
        {
            return 4;
        }

        public uint ImplicitCalculation(int index, uint baseValue, uint incrementValue)
        {
            // int times uint is computed as long and then truncated. For example, base 4294967290,
            // index 2 and increment 5 give 4294967300, which is stored as 4.
            return (uint) (baseValue + index* incrementValue);
        }

        public byte[] IntrinsicBinaryNoValueValue
        {
            get { return null; }
        }
    }
}
