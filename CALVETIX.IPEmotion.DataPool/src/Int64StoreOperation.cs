using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Store type operation implementation for type <see cref="Int64"/>.
    /// </summary>
    public struct Int64StoreOperation : IStoreTypeOperation<Int64>
    {
        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertStoreTypeToBinary"/> for more information.
        /// </summary>
        public unsafe byte[] ConvertStoreTypeToBinary(Int64 value)
        {
            // Eight bytes are written in native byte order, matching SizeOfStoreType.
            byte[] ret = new byte[8];

            // Pinning keeps the array in place while the pointer write runs.
            fixed (byte* buffer = &ret[0])
            {
                *((Int64*)buffer) = value;
            }
            
            return ret;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertBinaryToStoreType(byte[])"/> for more information.
        /// </summary>
        public unsafe Int64 ConvertBinaryToStoreType(byte[] value)
        {
            Int64 ret;
            // The input must hold at least eight bytes; an empty array fails at value[0].
            fixed (byte* buffer = &value[0])
            {
                // The bytes are read back in native byte order.
                ret = *((Int64*)buffer);
            }
            return ret;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertBinaryToStoreType(byte[],ulong,int,ulong)"/> 
        /// for more information.
        /// </summary>
        public unsafe Int64 ConvertBinaryToStoreType(byte[] value, ulong mask, int shift, ulong signBitMask)
        {
            Int64 ret;

            fixed (byte* buffer = &value[0])
            {
                // The helper applies mask, shift and sign extension, and the Int64 is read from
                // the value it returns.
                ulong transformed = ValueStoreHelper.Transform(buffer, mask, shift, signBitMask);

                ret = *((Int64*)&transformed);
            }

            return ret;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertDoubleToStoreType"/> for more information.
        /// </summary>
        public Int64 ConvertDoubleToStoreType(double value)
        {
            // Halves round upward, for example 2.5 gives 3; NaN or values outside Int64 range
            // throw OverflowException.
            return checked((Int64)(Math.Floor(value + 0.5d)));
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertLongToStoreType"/> for more information.
        /// </summary>
        public Int64 ConvertLongToStoreType(long value)
        {
            // No conversion is needed, since the store type is already long.
            return value;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertStoreTypeToDouble"/> for more information.
        /// </summary>
        public double ConvertStoreTypeToDouble(Int64 value)
        {
            // Values above 2^53 in size may lose precision when widened to double.
            return value;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertStoreTypeToLong"/> for more information.
        /// </summary>
        public long ConvertStoreTypeToLong(Int64 value)
        {
            return value;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.SizeOfStoreType"/> for more information.
        /// </summary>
        public int SizeOfStoreType()
        {
            return 8;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ImplicitCalculation"/> for more information.
        /// </summary>
        public Int64 ImplicitCalculation(int index, Int64 baseValue, Int64 incrementValue)
        {
            // The product wraps silently on overflow. For example, base 100, increment 5 and index
            // 3 give 115.
            return baseValue + index*incrementValue;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.IntrinsicBinaryNoValueValue"/> for more information.
        /// </summary>
        public byte[] IntrinsicBinaryNoValueValue
        {
            get
            {
                // There is no built-in marker for Int64, so any no-value marker must be configured
                // on the store.
                return null;
            }
        }
    }
}
