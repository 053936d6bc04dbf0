/*
 * sbyte list store; its third constructor takes any sbyte store, and the array and stream stores
 * use it to build their writable copies.
 */
namespace CALVETIX.IPEmotion.DataPool
{
	public class ListSByteValueStore : NumericListValueStore<sbyte>
	{
		public ListSByteValueStore()
		{
		}
		public ListSByteValueStore(ListSByteValueStore source) : base(source)
		{
		}
		public ListSByteValueStore(NumericValueStore<sbyte> source) : base(source)
		{
		}
		public override INumericValueStore Clone()
		{
			return new ListSByteValueStore(this);
		}
	}
}
