/*
 * Reads each sbyte of a list store as a double.
 */
namespace CALVETIX.IPEmotion.DataPool
{
	public class ListSByteValueStoreEnumerator : ListNumericEnumerator<sbyte>
	{
		public ListSByteValueStoreEnumerator(NumericListValueStore<sbyte> store, IStoreTypeOperation<sbyte> storeTypeOperation, int startIndex, int endIndex, int increment) : base(store, storeTypeOperation, startIndex, endIndex, increment)
		{
		}
		public override double Current
		{
			get
			{
				sbyte b = this.dataSource[this.currentIndex];
				// While a no-value marker is in use, a byte equal to it yields NaN; every other
				// byte comes back as its number.
				if (this.isNoValueUsed && b == this.noValueValue)
				{
					return double.NaN;
				}
				return b;
			}
		}
	}
}
