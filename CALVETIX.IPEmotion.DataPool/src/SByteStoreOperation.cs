/*
 * Converts sbyte values to and from their one-byte binary form, double and long, and computes
 * implicit values for the sbyte stores.
 */
using System;
namespace CALVETIX.IPEmotion.DataPool
{
	public struct SByteStoreOperation : IStoreTypeOperation<sbyte>
	{
		public byte[] ConvertStoreTypeToBinary(sbyte value)
		{
			byte[] array = new byte[1];
			unsafe
			{
				fixed (byte* ptr = &array[0])
				{
					*(sbyte*)ptr = value;
				}
			}
			return array;
		}
		public sbyte ConvertBinaryToStoreType(byte[] value)
		{
			sbyte result;
			unsafe
			{
				fixed (byte* ptr = &value[0])
				{
					result = *(sbyte*)ptr;
				}
			}
			return result;
		}
		public sbyte ConvertBinaryToStoreType(byte[] value, ulong mask, int shift, ulong signBitMask)
		{
			sbyte result;
			unsafe
			{
				fixed (byte* p = &value[0])
				{
					result = (sbyte)ValueStoreHelper.Transform(p, mask, shift, signBitMask);
				}
			}
			return result;
		}
		/// <summary>
		/// Reads eight bytes from the start of the array as one value, masks it unless mask is 0,
		/// shifts it right, and takes the first byte of the result as the sbyte.
		/// </summary>
		public sbyte ConvertBinaryToStoreType(byte[] value, ulong mask, int shift)
		{
			sbyte result;
			unsafe
			{
				fixed (byte* ptr = &value[0])
				{
					ulong num = (ulong)(*(long*)ptr);
					if (mask != 0uL)
					{
						num = (num & mask) >> shift;
					}
					else
					{
						num >>= shift;
					}
					result = *(sbyte*)(&num);
				}
			}
			return result;
		}
		public sbyte ConvertDoubleToStoreType(double value)
		{
			// Rounds half up before the checked cast: 2.5 gives 3, -2.5 gives -2, and 127.6 rounds
			// to 128 and throws OverflowException.
			return checked((sbyte)Math.Floor(value + 0.5));
		}
		public sbyte ConvertLongToStoreType(long value)
		{
			return (sbyte)value;
		}
		public double ConvertStoreTypeToDouble(sbyte value)
		{
			return value;
		}
		public long ConvertStoreTypeToLong(sbyte value)
		{
			return value;
		}
		public int SizeOfStoreType()
		{
			return 1;
		}
		public sbyte ImplicitCalculation(int index, sbyte baseValue, sbyte incrementValue)
		{
			// Works in int and then casts: base 100, index 3 and increment 10 give 130, which does
			// not fit an sbyte.
			return (sbyte)((int)baseValue + index * (int)incrementValue);
		}
		public byte[] IntrinsicBinaryNoValueValue
		{
			get
			{
				return null;
			}
		}
	}
}
