using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Store type operation implementation for type <see cref="Int32"/>.
    /// </summary>
    public struct Int32StoreOperation : IStoreTypeOperation<Int32>
    {
        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertStoreTypeToBinary"/> for more information.
        /// </summary>
        public unsafe byte[] ConvertStoreTypeToBinary(Int32 value)
        {
            // Four bytes match SizeOfStoreType and are written in native byte order.
            byte[] ret = new byte[4];

            // Pinning keeps the array in place while the pointer write runs.
            fixed (byte* buffer = &ret[0])
            {
                *((Int32*)buffer) = value;
            }
            
            return ret;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertBinaryToStoreType(byte[])"/> for more information.
        /// </summary>
        public unsafe Int32 ConvertBinaryToStoreType(byte[] value)
        {
            // The input must hold at least four bytes; an empty array fails at value[0].
            Int32 ret;

            fixed (byte* buffer = &value[0])
            {
                // The bytes are read back in native byte order.
                ret = *((Int32*)buffer);
            }

            return ret;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertBinaryToStoreType(byte[],ulong,int,ulong)"/> for 
        /// more information.
        /// </summary>
        public unsafe Int32 ConvertBinaryToStoreType(byte[] value, ulong mask, int shift, ulong signBitMask)
        {
            Int32 ret;

            fixed (byte* buffer = &value[0])
            {
                // The helper applies mask, shift and sign extension, and the Int32 is read from
                // the value it returns.
                ulong transformed = ValueStoreHelper.Transform(buffer, mask, shift, signBitMask);

                ret = *((Int32*)&transformed);
            }

            return ret;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertDoubleToStoreType"/> for more information.
        /// </summary>
        public Int32 ConvertDoubleToStoreType(double value)
        {
            // Halves round upward, for example 2.5 gives 3 and -2.5 gives -2; values outside Int32
            // range throw OverflowException.
            return checked((Int32)(Math.Floor(value + 0.5d)));
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertLongToStoreType"/> for more information.
        /// </summary>
        public Int32 ConvertLongToStoreType(long value)
        {
            // Unchecked narrowing keeps the low 32 bits, so 4294967297 gives 1.
            return (Int32)value;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertStoreTypeToDouble"/> for more information.
        /// </summary>
        public double ConvertStoreTypeToDouble(Int32 value)
        {
            return value;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertStoreTypeToLong"/> for more information.
        /// </summary>
        public long ConvertStoreTypeToLong(Int32 value)
        {
            return value;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.SizeOfStoreType"/> for more information.
        /// </summary>
        public int SizeOfStoreType()
        {
            return 4;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ImplicitCalculation"/> for more information.
        /// </summary>
        public Int32 ImplicitCalculation(int index, Int32 baseValue, Int32 incrementValue)
        {
            // The math is done in int and wraps silently on overflow. For example, base 10,
            // increment 3 and index 4 give 22.
            return baseValue + index*incrementValue;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.IntrinsicBinaryNoValueValue"/> for more information.
        /// </summary>
        public byte[] IntrinsicBinaryNoValueValue
        {
            get
            {
                // There is no built-in marker for Int32, so any no-value marker must be configured
                // on the store.
                return null;
            }
        }
    }
}
