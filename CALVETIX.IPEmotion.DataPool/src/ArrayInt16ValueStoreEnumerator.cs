using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="ArrayInt16ValueStore"/>.
    /// </summary>
    public class ArrayInt16ValueStoreEnumerator : ArrayNumericEnumerator<Int16>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayInt16ValueStoreEnumerator"/> class.
        /// </summary>
        public ArrayInt16ValueStoreEnumerator(NumericArrayValueStore<Int16> store, 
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
                // currentIndex is kept by the base enumerator; the value is read before the
                // no-value test so the marker is compared in its stored Int16 form.
                Int16 ret = dataSource[currentIndex];

                // The comparison is exact and done on the raw integer, so only a value equal to
                // the marker becomes NaN; every other value is widened to double without loss.
                if (isNoValueUsed && ret == noValueValue)
                    return Double.NaN;

                return ret;
            }
        }
    }
}
