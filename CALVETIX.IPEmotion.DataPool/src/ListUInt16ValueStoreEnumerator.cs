/*
 * Reads 16-bit unsigned samples from a list store as doubles and turns the no-value marker into
 * NaN.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public class ListUInt16ValueStoreEnumerator : ListNumericEnumerator<ushort>
    {
        public ListUInt16ValueStoreEnumerator(NumericListValueStore<ushort> store,
            IStoreTypeOperation<ushort> storeTypeOperation, int startIndex, int endIndex, int increment) : base(store,
            storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        public override double Current
        {
            get
            {
                var current = dataSource[currentIndex];

                // The NaN mapping applies only while a marker is in use; otherwise the raw value
                // converts to double exactly.
                if (isNoValueUsed && current == noValueValue) return double.NaN;

                return current;
            }
        }
    }
}
