using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="StreamInt16ValueStore"/>.
    /// </summary>
    public class StreamInt16ValueStoreEnumerator : StreamNumericValueStoreEnumerator<Int16>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StreamInt16ValueStoreEnumerator"/> class.
        /// </summary>
        public StreamInt16ValueStoreEnumerator(StreamNumericValueStore<Int16> store,
            IStoreTypeOperation<Int16> storeTypeOperation, int startIndex, int endIndex, int increment)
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
                // Direct reads are used only when the base has found the element can be taken as a
                // plain Int16 at currentOffset; otherwise the generic path applies mask, shift and
                // sign handling.
                if (isDirectReadPossible)
                {
                    // HINT: The only "real" difference to the base class implementation is that the base
                    //       class is using this base call, which should be fast enough for most data types,
                    //       but which is too slow for e.g. Int16 as they should be read and written directly.

                    Int16 ret = dataSource.ReadInt16(currentOffset);

                    // The marker is compared on the raw Int16 before widening, the same as in the
                    // array and list enumerators.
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
