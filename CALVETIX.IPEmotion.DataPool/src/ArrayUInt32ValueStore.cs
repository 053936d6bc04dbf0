/*
 * Fixed-size array store of 32-bit unsigned samples. It clones itself, hands out enumerators over
 * its array, and can produce a growable ListUInt32ValueStore when an editable copy is needed.
 */
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    public class ArrayUInt32ValueStore : NumericArrayValueStore<uint>
    {
        public ArrayUInt32ValueStore(int count) : base(count)
        {
        }

        public ArrayUInt32ValueStore(ArrayUInt32ValueStore source) : base(source)
        {
        }

        public override INumericValueStore Clone()
        {
            return new ArrayUInt32ValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ArrayUInt32ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        public override INumericValueStore CreateWritableInsertableCopy()
        {
            // Any exception while building the list copy is swallowed and yields null. That is the
            // same result as when CanCreateWritableInsertableCopy is false, so callers only check
            // for null.
            try
            {
                if (!CanCreateWritableInsertableCopy) return null;

                return new ListUInt32ValueStore(this);
            }
            catch
            {
            }

            return null;
        }
    }
}
