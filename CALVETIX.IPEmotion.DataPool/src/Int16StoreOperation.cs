using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Store type operation implementation for type <see cref="Int16"/>.
    /// </summary>
    public struct Int16StoreOperation : IStoreTypeOperation<Int16>
    {
        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertStoreTypeToBinary"/> for more information.
        /// </summary>
        public unsafe byte[] ConvertStoreTypeToBinary(Int16 value)
        {
            // Two bytes match SizeOfStoreType; the value is written in the machine's native byte
            // order.
            byte[] ret = new byte[2];

            // Pinning keeps the array from moving while the pointer writes into it.
            fixed (byte* buffer = &ret[0])
            {
                *((Int16*)buffer) = value;
            }
            
            return ret;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertBinaryToStoreType(byte[])"/> for more information.
        /// </summary>
        public unsafe Int16 ConvertBinaryToStoreType(byte[] value)
        {
            // The input must hold at least two bytes; an empty array fails at value[0] before any
            // read.
            Int16 ret;

            fixed (byte* buffer = &value[0])
            {
                // The bytes are read in native byte order, the reverse of
                // ConvertStoreTypeToBinary.
                ret = *((Int16*)buffer);
            }

            return ret;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertBinaryToStoreType(byte[],ulong,int,ulong)"/> 
        /// for more information.
        /// </summary>
        public unsafe Int16 ConvertBinaryToStoreType(byte[] value, ulong mask, int shift, ulong signBitMask)
        {
            Int16 ret;

            fixed (byte* buffer = &value[0])
            {
                // The raw bytes are first masked, shifted and sign-extended by the helper, and the
                // Int16 is then read from the value it returns.
                ulong transformed = ValueStoreHelper.Transform(buffer, mask, shift, signBitMask);
                
                ret = *((Int16*)&transformed);
            }

            return ret;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertDoubleToStoreType"/> for more information.
        /// </summary>
        public Int16 ConvertDoubleToStoreType(double value)
        {
            // Adding 0.5 and flooring rounds halves upward, for example 2.5 gives 3 and -2.5 gives
            // -2. The checked cast throws OverflowException when the result is outside Int16
            // range.
            return checked((Int16)(Math.Floor(value + 0.5d)));
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertLongToStoreType"/> for more information.
        /// </summary>
        public Int16 ConvertLongToStoreType(long value)
        {
            // This cast is unchecked, so a long outside Int16 range keeps only its low 16 bits,
            // for example 65537 gives 1.
            return (Int16)value;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertStoreTypeToDouble"/> for more information.
        /// </summary>
        public double ConvertStoreTypeToDouble(Int16 value)
        {
            return value;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ConvertStoreTypeToLong"/> for more information.
        /// </summary>
        public long ConvertStoreTypeToLong(Int16 value)
        {
            return value;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.SizeOfStoreType"/> for more information.
        /// </summary>
        public int SizeOfStoreType()
        {
            return 2;
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.ImplicitCalculation"/> for more information.
        /// </summary>
        public Int16 ImplicitCalculation(int index, Int16 baseValue, Int16 incrementValue)
        {
            // The arithmetic is done in int and then cut to Int16, so it wraps instead of
            // throwing. For example, base 10, increment 3 and index 4 give 22.
            return (Int16)(baseValue + index*incrementValue);
        }

        /// <summary>
        /// See <see cref="IStoreTypeOperation{T}.IntrinsicBinaryNoValueValue"/> for more information.
        /// </summary>
        public byte[] IntrinsicBinaryNoValueValue
        {
            get
            {
                // Int16 has no built-in no-value bit pattern, so null is returned and any marker
                // must be configured on the store.
                return null;
            }
        }
    }
}
