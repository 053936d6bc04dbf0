/*
 * Reads each element of an sbyte stream store as a double, reading a single byte directly when the
 * base allows that.
 */
namespace CALVETIX.IPEmotion.DataPool
{
	public class StreamSByteValueStoreEnumerator : StreamNumericValueStoreEnumerator<sbyte>
	{
		public StreamSByteValueStoreEnumerator(StreamNumericValueStore<sbyte> store, IStoreTypeOperation<sbyte> storeTypeOperation, int startIndex, int endIndex, int increment) : base(store, storeTypeOperation, startIndex, endIndex, increment)
		{
		}
		public override double Current
		{
			get
			{
				double result;
				if (this.isDirectReadPossible)
				{
					sbyte b = this.dataSource.ReadSByte(this.currentOffset);
					// On the direct path, a byte equal to the no-value marker gives NaN only while
					// the store uses a marker.
					if (this.isNoValueUsed && b == this.noValueValue)
					{
						result = double.NaN;
						return result;
					}
					result = b;
					return result;
				}
				// Without a direct read, the base enumerator computes the value.
				result = base.Current;
				return result;
			}
		}
	}
}
