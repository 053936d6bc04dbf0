/*
 * Store of 64-bit unsigned samples read from a stream. It fixes the element type, clones itself,
 * hands out stream enumerators, and can produce a growable ListUInt64ValueStore for editing.
 */
using System.Collections;
using System.IO;

namespace CALVETIX.IPEmotion.DataPool
{
    public class StreamUInt64ValueStore : StreamNumericValueStore<ulong>
    {
        /// <summary>
        /// Element count, size, offsets, mask, shift, sign-bit mask and stream all go unchanged to
        /// the base class, which holds the layout.
        /// </summary>
        public StreamUInt64ValueStore(int elementCount, ushort elementSize, long offsetFirstElement,
            long offsetDeltaNextElement, ulong mask, int shift, ulong signBitMask, Stream dataStream) : base(
            elementCount, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, dataStream)
        {
        }

        public StreamUInt64ValueStore(StreamUInt64ValueStore source) : base(source)
        {
        }

        public override INumericValueStore Clone()
        {
            return new StreamUInt64ValueStore(this);
        }

        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new StreamUInt64ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        public override INumericValueStore CreateWritableInsertableCopy()
        {
            // Any exception while copying the values into a list is swallowed and yields null.
            // That is the same result as when CanCreateWritableInsertableCopy is false.
            try
            {
                if (!CanCreateWritableInsertableCopy) return null;

                return new ListUInt64ValueStore(this);
            }
            catch
            {
            }

            return null;
        }
    }
}
