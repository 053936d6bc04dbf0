using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="StreamInt32ValueStore"/>.
    /// </summary>
    public class StreamInt32ValueStoreEnumerator : StreamNumericValueStoreEnumerator<Int32>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StreamInt32ValueStoreEnumerator"/> class.
        /// </summary>
        public StreamInt32ValueStoreEnumerator(StreamNumericValueStore<Int32> store,
            IStoreTypeOperation<Int32> storeTypeOperation, int startIndex, int endIndex, int increment)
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
                // Direct reads apply only when the base found a plain 4-byte layout; masked or
                // shifted layouts go through base.Current.
                if (isDirectReadPossible)
                {
                    // HINT: The only "real" difference to the base class implementation is that the base
                    //       class is using this base call, which should be fast enough for most data types,
                    //       but which is too slow for e.g. Int32 as they should be read and written directly.

                    Int32 ret = dataSource.ReadInt32(currentOffset);

                    // The raw Int32 is compared before widening to double.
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
