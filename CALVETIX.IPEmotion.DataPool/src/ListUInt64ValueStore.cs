/*
 * Growable list store of 64-bit unsigned samples. The array and stream stores use it as the type
 * of their writable insertable copies.
 */
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    public class ListUInt64ValueStore : NumericListValueStore<ulong>
    {
        public ListUInt64ValueStore()
        {
        }

        public ListUInt64ValueStore(ListUInt64ValueStore source) : base(source)
        {
        }

        /// <summary>
        /// Accepts any store with ulong elements, which is how the array and stream stores build
        /// their editable copies.
        /// </summary>
        public ListUInt64ValueStore(NumericValueStore<ulong> source) : base(source)
        {
        }

        public override INumericValueStore Clone()
        {
            return new ListUInt64ValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ListUInt64ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }
}
