/*
 * Declares how a store element type T converts to and from double, long and bytes. It also gives
 * the element's size, an implicit value from index, base and increment, and its intrinsic no-value
 * bytes.
 */
namespace CALVETIX.IPEmotion.DataPool
{
	public interface IStoreTypeOperation<T>
	{
		T ConvertDoubleToStoreType(double value);

		double ConvertStoreTypeToDouble(T value);

		byte[] ConvertStoreTypeToBinary(T value);

		T ConvertBinaryToStoreType(byte[] value);

		/// <summary>
		/// This overload also takes a mask, a shift and a sign bit mask, for values packed inside a
		/// binary field.
		/// </summary>
		T ConvertBinaryToStoreType(byte[] value, ulong mask, int shift, ulong signBitMask);

		long ConvertStoreTypeToLong(T value);

		T ConvertLongToStoreType(long value);

		int SizeOfStoreType();

		T ImplicitCalculation(int index, T baseValue, T incrementValue);

		byte[] IntrinsicBinaryNoValueValue
		{
			get;
		}
	}
}
