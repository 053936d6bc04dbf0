using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="ImplicitInt64ValueStore"/>.
    /// </summary>
    public class ImplicitInt64Enumerator : ImplicitNumericEnumerator<Int64>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImplicitInt64Enumerator"/> class.
        /// </summary>
        public ImplicitInt64Enumerator(ImplicitNumericValueStore<Int64> store,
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
                // Returns the running value from MoveNext with no no-value check; large values can
                // lose precision as double.
                return currentValue;
            }
        }

        /// <summary>
        /// See <see cref="System.Collections.IEnumerator.MoveNext"/> for more information.
        /// </summary>
        public override bool MoveNext()
        {
            // The step is added before testing the bound, so the first call moves one step past
            // the start value the base set up.
            currentIndex += increment;
            currentValue += iteratorIncrementValue;

            // The end value is included; iteration stops only after the index passes the end
            // index, since a value with a zero step never passes the end value.
            if (currentIndex > endIndex)
                return false;

            return true;
        }
    }
}
