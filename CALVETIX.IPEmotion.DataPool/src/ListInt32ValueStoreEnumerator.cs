using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="ListInt32ValueStore"/>.
    /// </summary>
    public class ListInt32ValueStoreEnumerator : ListNumericEnumerator<Int32>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListInt32ValueStoreEnumerator"/> class.
        /// </summary>
        public ListInt32ValueStoreEnumerator(NumericListValueStore<Int32> store, 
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
                // The raw Int32 is read first so the no-value check compares exact stored values.
                Int32 ret = dataSource[currentIndex];

                // Only an exact match with the marker becomes NaN, and only when isNoValueUsed is
                // set.
                if (isNoValueUsed && ret == noValueValue)
                    return Double.NaN;

                return ret;
            }
        }
    }
}
