/*
 * sbyte form of the stream store. It passes its layout and bit settings to the base and adds sbyte
 * enumeration and list-based writable copies.
 */
using System.Collections;
using System.IO;
namespace CALVETIX.IPEmotion.DataPool
{
	public class StreamSByteValueStore : StreamNumericValueStore<sbyte>
	{
		public StreamSByteValueStore(int elementCount, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement, ulong mask, int shift, ulong signBitMask, Stream dataStream) : base(elementCount, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, dataStream)
		{
		}
		public StreamSByteValueStore(StreamSByteValueStore source) : base(source)
		{
		}
		public override INumericValueStore Clone()
		{
			return new StreamSByteValueStore(this);
		}
		public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
		{
			// Gives the range enumerator the shared sbyte type operation of
			// NumericValueStore<sbyte>.
			return new StreamSByteValueStoreEnumerator(this, NumericValueStore<sbyte>.typeOperation, startIndex, endIndex, increment);
		}
		/// <summary>
		/// Copies into a ListSByteValueStore. The result is null when copying is not allowed or
		/// when building the list throws.
		/// </summary>
		public override INumericValueStore CreateWritableInsertableCopy()
		{
			INumericValueStore result;
			try
			{
				if (!this.CanCreateWritableInsertableCopy)
				{
					result = null;
				}
				else
				{
					result = new ListSByteValueStore(this);
				}
			}
			catch
			{
				result = null;
			}
			return result;
		}
	}
}
