/*
 * Yields 32-bit unsigned samples from a stream store as doubles. It reads straight from the data
 * source when possible and otherwise defers to the base enumerator.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public class StreamUInt32ValueStoreEnumerator : StreamNumericValueStoreEnumerator<uint>
    {
        public StreamUInt32ValueStoreEnumerator(StreamNumericValueStore<uint> store,
            IStoreTypeOperation<uint> storeTypeOperation, int startIndex, int endIndex, int increment) : base(store,
            storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        public override double Current
        {
            get
            {
                // On the direct path, the raw value at currentOffset is compared with the no-value
                // marker and becomes NaN on a match. On the other path, base.Current supplies the
                // value.
                if (isDirectReadPossible)
                {
                    var current = dataSource.ReadUInt32(currentOffset);

                    if (isNoValueUsed && current == noValueValue) return double.NaN;
                    return current;
                }

                return base.Current;
            }
        }
    }
}
