/*
 * Yields 64-bit unsigned samples from a stream store as doubles. It reads straight from the data
 * source when possible and otherwise defers to the base enumerator.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public class StreamUInt64ValueStoreEnumerator : StreamNumericValueStoreEnumerator<ulong>
    {
        public StreamUInt64ValueStoreEnumerator(StreamNumericValueStore<ulong> store,
            IStoreTypeOperation<ulong> storeTypeOperation, int startIndex, int endIndex, int increment) : base(store,
            storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        public override double Current
        {
            get
            {
                // On the direct path, the raw value at currentOffset is compared with the no-value
                // marker and becomes NaN on a match. Values above 2^53 round when converted to
                // double.
                if (isDirectReadPossible)
                {
                    var current = dataSource.ReadUInt64(currentOffset);

                    if (isNoValueUsed && current == noValueValue) return double.NaN;
                    return current;
                }

                return base.Current;
            }
        }
    }
}
