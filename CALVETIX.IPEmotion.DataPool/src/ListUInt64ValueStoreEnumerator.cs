/*
 * Reads 64-bit unsigned samples from a list store as doubles and turns the no-value marker into
 * NaN.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public class ListUInt64ValueStoreEnumerator : ListNumericEnumerator<ulong>
    {
        public ListUInt64ValueStoreEnumerator(NumericListValueStore<ulong> store,
            IStoreTypeOperation<ulong> storeTypeOperation, int startIndex, int endIndex, int increment) : base(store,
            storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        public override double Current
        {
            get
            {
                var current = dataSource[currentIndex];

                if (isNoValueUsed && current == noValueValue) return double.NaN;

                // Values above 2^53 round to the nearest representable double when converted.
                return current;
            }
        }
    }
}
