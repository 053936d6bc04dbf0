/*
 * Growable list store of 32-bit unsigned samples. The array and stream stores use it as the type
 * of their writable insertable copies.
 */
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    public class ListUInt32ValueStore : NumericListValueStore<uint>
    {
        public ListUInt32ValueStore()
        {
        }

        public ListUInt32ValueStore(ListUInt32ValueStore source) : base(source)
        {
        }

        /// <summary>
        /// Accepts any store with uint elements, which is how the array and stream stores build
        /// their editable copies.
        /// </summary>
        public ListUInt32ValueStore(NumericValueStore<uint> source) : base(source)
        {
        }

        public override INumericValueStore Clone()
        {
            return new ListUInt32ValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ListUInt32ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }
}
