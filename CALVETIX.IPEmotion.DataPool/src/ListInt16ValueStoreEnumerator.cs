using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="ListInt16ValueStore"/>.
    /// </summary>
    public class ListInt16ValueStoreEnumerator : ListNumericEnumerator<Int16>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListInt16ValueStoreEnumerator"/> class.
        /// </summary>
        public ListInt16ValueStoreEnumerator(NumericListValueStore<Int16> store,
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
                // The value is read as raw Int16 so the no-value marker can be matched exactly
                // before any widening.
                Int16 ret = dataSource[currentIndex];

                // Only an exact match with the marker turns into NaN, and only while isNoValueUsed
                // is set; an Int16 always fits a double exactly.
                if (isNoValueUsed && ret == noValueValue)
                    return Double.NaN;

                return ret;
            }
        }
    }
}
