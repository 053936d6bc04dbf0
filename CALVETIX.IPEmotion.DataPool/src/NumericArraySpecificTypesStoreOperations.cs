/*
 * Per-type arithmetic and byte conversions that stores and enumerators reach through
 * IStoreTypeOperation<T>, one stateless struct each for double and float. Binary conversions
 * reinterpret bytes through pointers in the machine's byte order. The input array must hold at
 * least the type's size: an empty array throws at value[0], and a shorter one is read past its
 * end. ImplicitCalculation is the single formula behind all implicit stores, base + index ×
 * increment.
 */
using System;

// Array-Numeric-Typen (Store-Operations)

namespace CALVETIX.IPEmotion.DataPool
{
    // DoubleStoreOperation
    public struct DoubleStoreOperation : IStoreTypeOperation<Double>
    {
        public unsafe byte[] ConvertStoreTypeToBinary(Double value)
        {
            // Writes the value's in-memory bytes unchanged, so NaN payloads and negative zero
            // survive the round trip.
            byte[] binary = new byte[sizeof(Double)];
            fixed (byte* binaryPointer = &(binary[0]))
            {
                *((Double*)binaryPointer) = value;
            }
            return binary;
        }

        public unsafe Double ConvertBinaryToStoreType(Byte[] value)
        {
            fixed (byte* p = &(value[0]))
            {
                return *((Double*)(p));
            }
        }
        /// <summary>
        /// Transform extracts the bits with the given mask and shift, and its 64-bit result is
        /// reinterpreted as a double. signBitMask is ignored here, and 0 is passed instead.
        /// </summary>
        public unsafe Double ConvertBinaryToStoreType(Byte[] value, ulong mask, int shift, ulong signBitMask)
        {
            fixed (byte* p = &(value[0]))
            {
                ulong transformed = ValueStoreHelper.Transform(p, mask, shift, 0);
                return *((Double*)&transformed);
            }
        }

        public Double ConvertDoubleToStoreType(Double value)
        {
            return (Double)value;
        }

        public Double ConvertLongToStoreType(Int64 value)
        {
            return value;
        }

        public Double ConvertStoreTypeToDouble(Double value)
        {
            return (Double)value;
        }

        public Int64 ConvertStoreTypeToLong(Double value)
        {
            // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2. For NaN or
            // values outside the long range the result is unspecified in an unchecked context.
            return (Int64)value;
        }

        public int SizeOfStoreType()
        {
            return sizeof(Double);
        }

        /// <summary>
        /// Example: index 3, base 10 and increment 0.5 give 10 + 1.5 = 11.5.
        /// </summary>
        public Double ImplicitCalculation(Int32 index, Double baseValue, Double incrementValue)
        {
            return (Double)(baseValue + (index * incrementValue));
        }

        /// <summary>
        /// A new array is returned on each call, so callers can modify it freely.
        /// </summary>
        public byte[] IntrinsicBinaryNoValueValue
        {
            get { return BitConverter.GetBytes(Double.NaN); }
        }
    }

    // FloatStoreOperation
    public struct FloatStoreOperation : IStoreTypeOperation<Single>
    {
        public unsafe byte[] ConvertStoreTypeToBinary(Single value)
        {
            byte[] binary = new byte[sizeof(Single)];
            fixed (byte* binaryPointer = &(binary[0]))
            {
                *((Single*)binaryPointer) = value;
            }
            return binary;
        }

        public unsafe Single ConvertBinaryToStoreType(Byte[] value)
        {
            fixed (byte* p = &(value[0]))
            {
                return *((Single*)(p));
            }
        }
        public unsafe Single ConvertBinaryToStoreType(Byte[] value, ulong mask, int shift, ulong signBitMask)
        {
            fixed (byte* p = &(value[0]))
            {
                ulong transformed = ValueStoreHelper.Transform(p, mask, shift, 0);
                // Takes the first four bytes of the 64-bit local in memory, which are its low half
                // on little-endian machines.
                return *((Single*)&transformed);
            }
        }

        public Single ConvertDoubleToStoreType(Double value)
        {
            return (Single)value;
        }

        public Single ConvertLongToStoreType(Int64 value)
        {
            // The long-to-float conversion is implicit and rounds magnitudes above 2^24 to the
            // nearest representable float.
            return value;
        }

        public Double ConvertStoreTypeToDouble(Single value)
        {
            return (Double)value;
        }

        public Int64 ConvertStoreTypeToLong(Single value)
        {
            return (Int64)value;
        }

        public int SizeOfStoreType()
        {
            return sizeof(Single);
        }

        public Single ImplicitCalculation(Int32 index, Single baseValue, Single incrementValue)
        {
            // The cast forces the result back to float precision even where the sum was evaluated
            // at a higher intermediate precision.
            return (Single)(baseValue + (index * incrementValue));
        }

        public byte[] IntrinsicBinaryNoValueValue
        {
            get { return BitConverter.GetBytes(Single.NaN); }
        }
    }
}
