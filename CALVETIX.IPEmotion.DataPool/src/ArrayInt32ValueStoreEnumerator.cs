using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="ArrayInt32ValueStore"/>.
    /// </summary>
    public class ArrayInt32ValueStoreEnumerator : ArrayNumericEnumerator<Int32>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayInt32ValueStoreEnumerator"/> class.
        /// </summary>
        public ArrayInt32ValueStoreEnumerator(NumericArrayValueStore<Int32> store,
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

                // Only an exact match with the marker becomes NaN; any Int32 fits a double
                // exactly.
                if (isNoValueUsed && ret == noValueValue)
                    return Double.NaN;

                return ret;
            }
        }
    }
}
