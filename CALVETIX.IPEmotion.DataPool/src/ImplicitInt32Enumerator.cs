using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="ImplicitInt32ValueStore"/>.
    /// </summary>
    public class ImplicitInt32Enumerator : ImplicitNumericEnumerator<Int32>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImplicitInt32Enumerator"/> class.
        /// </summary>
        public ImplicitInt32Enumerator(ImplicitNumericValueStore<Int32> store,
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
                // Returns the running value from MoveNext with no no-value check.
                return currentValue;
            }
        }

        /// <summary>
        /// See <see cref="System.Collections.IEnumerator.MoveNext"/> for more information.
        /// </summary>
        public override bool MoveNext()
        {
            // The step is added before testing the bound, so the start value the base set up is
            // never returned unless it already sits one step back.
            currentIndex += increment;
            currentValue += iteratorIncrementValue;

            // The end index is included; the bound is tested on the index, since a value with a zero
            // step never passes the end value.
            if (currentIndex > endIndex)
                return false;

            return true;
        }
    }
}
