using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerator for <see cref="ImplicitInt16ValueStore"/>.
    /// </summary>
    public class ImplicitInt16Enumerator : ImplicitNumericEnumerator<Int16>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImplicitInt16Enumerator"/> class.
        /// </summary>
        public ImplicitInt16Enumerator(ImplicitNumericValueStore<Int16> store,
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
                // Current returns the running value kept by MoveNext, so it has no index lookup
                // and no no-value check.
                return currentValue;
            }
        }

        /// <summary>
        /// See <see cref="System.Collections.IEnumerator.MoveNext"/> for more information.
        /// </summary>
        public override bool MoveNext()
        {
            // The value is advanced before the bound test, so the first MoveNext already moves one
            // step past the start value the base set up.
            currentIndex += increment;
            currentValue += iteratorIncrementValue;

            // The end value itself is still returned; iteration stops only once the index passes
            // the end index, since a value with a zero step never passes the end value.
            if (currentIndex > endIndex)
                return false;

            return true;
        }
    }
}
