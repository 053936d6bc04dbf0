using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="ArrayInt64ValueStore"/>.
    /// </summary>
    public class ArrayInt64ValueStoreEnumerator : ArrayNumericEnumerator<Int64>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayInt64ValueStoreEnumerator"/> class.
        /// </summary>
        public ArrayInt64ValueStoreEnumerator(NumericArrayValueStore<Int64> store,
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
                // The raw Int64 is read first so the no-value check compares exact stored values.
                Int64 ret = dataSource[currentIndex];

                // Only an exact match with the marker becomes NaN.
                if (isNoValueUsed && ret == noValueValue)
                    return Double.NaN;

                // Int64 values above 2^53 in size may lose precision when widened to double.
                return ret;
            }
        }
    }
}
