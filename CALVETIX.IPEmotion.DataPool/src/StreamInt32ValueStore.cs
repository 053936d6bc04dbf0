using System;
using System.Collections;
using System.IO;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Represents an <see cref="StreamInt32ValueStore"/> stored in a file or a stream.
    /// </summary>
    public class StreamInt32ValueStore : StreamNumericValueStore<Int32>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StreamInt32ValueStore"/> class.
        /// </summary>
        public StreamInt32ValueStore(int elementCount, ushort elementSize, long offsetFirstElement,
            long offsetDeltaNextElement, ulong mask, int shift, ulong signBitMask, Stream dataStream)
            : base(elementCount, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, 
            signBitMask, dataStream)
        {
            // The base keeps the layout: the first offset, the step to the next element, and the
            // mask, shift and sign-bit mask used to pull out values.
            return;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamInt32ValueStore"/> class.
        /// </summary>
        /// <param name="source">The <see cref="StreamInt32ValueStore"/>, which should be used as source.</param>
        public StreamInt32ValueStore(StreamInt32ValueStore source)
            : base(source)
        {
            // The copy keeps this store's layout and the same data stream.
            return;
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Clone"/> for more information. <br/>
        /// The current state of the store is copied for the <see cref="StreamInt32ValueStore"/>.
        /// </summary>
        public override INumericValueStore Clone()
        {
            // The clone is made with the copy constructor, so both instances read the same stream.
            return new StreamInt32ValueStore(this);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.GetEnumerator(int,int,int)"/> for more information.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // The enumerator reads Int32 values directly when the layout allows it.
            return new StreamInt32ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.CreateWritableInsertableCopy"/> for more information.
        /// </summary>
        public override INumericValueStore CreateWritableInsertableCopy()
        {
            try
            {
                // Returns null rather than throwing when the base does not allow a copy.
                if (!CanCreateWritableInsertableCopy)
                    return null;

                // Every element is read from the stream into memory, so the copy's cost grows with
                // the element count.
                return new ListInt32ValueStore(this);
            }
            catch
            {
                // Stream errors during the copy are also turned into null.
                return null;
            }
        }
    }
}
