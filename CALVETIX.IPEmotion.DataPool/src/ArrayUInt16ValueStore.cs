/*
 * Fixed-size array store of 16-bit unsigned samples. It clones itself, hands out enumerators over
 * its array, and can produce a growable ListUInt16ValueStore when an editable copy is needed.
 */
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    public class ArrayUInt16ValueStore : NumericArrayValueStore<ushort>
    {
        public ArrayUInt16ValueStore(int count) : base(count)
        {
        }

        public ArrayUInt16ValueStore(ArrayUInt16ValueStore source) : base(source)
        {
        }

        public override INumericValueStore Clone()
        {
            return new ArrayUInt16ValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ArrayUInt16ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        public override INumericValueStore CreateWritableInsertableCopy()
        {
            // Any exception while building the list copy is swallowed and yields null. That is the
            // same result as when CanCreateWritableInsertableCopy is false, so callers only check
            // for null.
            try
            {
                if (!CanCreateWritableInsertableCopy) return null;

                return new ListUInt16ValueStore(this);
            }
            catch
            {
            }

            return null;
        }
    }
}
