using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="ListInt64ValueStore"/>.
    /// </summary>
    public class ListInt64ValueStoreEnumerator : ListNumericEnumerator<Int64>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListInt64ValueStoreEnumerator"/> class.
        /// </summary>
        public ListInt64ValueStoreEnumerator(NumericListValueStore<Int64> store, 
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
                // The raw Int64 is compared before widening.
                Int64 ret = dataSource[currentIndex];

                // Only an exact match with the marker becomes NaN.
                if (isNoValueUsed && ret == noValueValue)
                    return Double.NaN;

                // Large Int64 values can lose precision when widened to double.
                return ret;
            }
        }
    }
}
