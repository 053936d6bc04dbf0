/*
 * sbyte form of the implicit store, built from a value count, a start value and an increment;
 * Clone hands this store to the copy constructor, which passes it on to the base.
 */
namespace CALVETIX.IPEmotion.DataPool
{
	public class ImplicitSByteValueStore : ImplicitNumericValueStore<sbyte>
	{
		public ImplicitSByteValueStore(int valueCount, sbyte implicitStartValue, sbyte implicitIncrementValue) : base(valueCount, implicitStartValue, implicitIncrementValue)
		{
		}
		public ImplicitSByteValueStore(ImplicitSByteValueStore source) : base(source)
		{
		}
		public override INumericValueStore Clone()
		{
			return new ImplicitSByteValueStore(this);
		}
	}
}
