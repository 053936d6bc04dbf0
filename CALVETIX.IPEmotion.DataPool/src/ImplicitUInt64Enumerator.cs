namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Enumerates computed 64-bit values without reading any storage.
    /// </summary>
    public class ImplicitUInt64Enumerator : ImplicitNumericEnumerator<ulong>
    {
        public ImplicitUInt64Enumerator(ImplicitNumericValueStore<ulong> store,
            IStoreTypeOperation<ulong> storeTypeOperation, int startIndex, int endIndex, int increment) : base(store,
            storeTypeOperation, startIndex, endIndex, increment)
        {
        }

        public override double Current
        {
            get { return currentValue; }
        }

        /// <summary>
        /// Adds the increment before comparing, so the first call already steps once. Returns false
        /// as soon as the index passes the end index, since a value with a zero step never passes
        /// the end value.
        /// </summary>
        public override bool MoveNext()
        {
            currentIndex += increment;
            currentValue += iteratorIncrementValue;
            if (currentIndex > endIndex)
                return false;
            return true;
        }
    }
}
