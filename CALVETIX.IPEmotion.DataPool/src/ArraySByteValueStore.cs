/*
 * sbyte form of the generic numeric array store; clones go through the copy constructor, and
 * writable, insertable copies are list stores.
 */
namespace CALVETIX.IPEmotion.DataPool
{
	public class ArraySByteValueStore : NumericArrayValueStore<sbyte>
	{
		public ArraySByteValueStore(int count) : base(count)
		{
		}
		public ArraySByteValueStore(ArraySByteValueStore source) : base(source)
		{
		}
		public override INumericValueStore Clone()
		{
			return new ArraySByteValueStore(this);
		}
		/// <summary>
		/// Returns null if the store reports that it cannot be copied, or if building the list copy
		/// throws.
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
