/*
 * Reads 32-bit unsigned samples from a list store as doubles and turns the no-value marker into
 * NaN.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public class ListUInt32ValueStoreEnumerator : ListNumericEnumerator<uint>
    {
        public ListUInt32ValueStoreEnumerator(NumericListValueStore<uint> store,
            IStoreTypeOperation<uint> storeTypeOperation, int startIndex, int endIndex, int increment) : base(store,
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
