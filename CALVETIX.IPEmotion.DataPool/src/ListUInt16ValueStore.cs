/*
 * Growable list store of 16-bit unsigned samples. The array and stream stores use it as the type
 * of their writable insertable copies.
 */
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    public class ListUInt16ValueStore : NumericListValueStore<ushort>
    {
        public ListUInt16ValueStore()
        {
        }

        public ListUInt16ValueStore(ListUInt16ValueStore source) : base(source)
        {
        }

        /// <summary>
        /// Accepts any store with ushort elements, which is how the array and stream stores build
        /// their editable copies.
        /// </summary>
        public ListUInt16ValueStore(NumericValueStore<ushort> source) : base(source)
        {
        }

        public override INumericValueStore Clone()
        {
            return new ListUInt16ValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ListUInt16ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }
    }
}
