using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="StreamInt64ValueStore"/>.
    /// </summary>
    public class StreamInt64ValueStoreEnumerator : StreamNumericValueStoreEnumerator<Int64>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StreamInt64ValueStoreEnumerator"/> class.
        /// </summary>
        public StreamInt64ValueStoreEnumerator(StreamNumericValueStore<Int64> store,
            IStoreTypeOperation<Int64> storeTypeOperation, int startIndex, int endIndex, int increment)
            : base(store, storeTypeOperation, startIndex, endIndex, increment)
        {
            return;
        }

        /// <summary>
        /// See <see cref="System.Collections.Generic.IEnumerator{T}.Current"/> for more information.
        /// </summary>
        public override double Current
        {
            get
            {
                // Direct reads apply only for a plain 8-byte layout; other layouts go through
                // base.Current.
                if (isDirectReadPossible)
                {
                    // HINT: The only "real" difference to the base class implementation is that the base
                    //       class is using this base call, which should be fast enough for most data types,
                    //       but which is too slow for e.g. Int64 as they should be read and written directly.

                    Int64 ret = dataSource.ReadInt64(currentOffset);

                    // The raw Int64 is compared before widening.
                    if (isNoValueUsed && ret == noValueValue)
                        return Double.NaN;

                    return ret;
                }
                else
                    return base.Current; // use the generic version
            }
        }
    }
}
