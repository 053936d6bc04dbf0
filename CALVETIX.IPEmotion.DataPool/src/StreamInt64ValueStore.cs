using System;
using System.Collections;
using System.IO;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Represents an <see cref="StreamInt64ValueStore"/> stored in a file or a stream.
    /// </summary>
    public class StreamInt64ValueStore : StreamNumericValueStore<Int64>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StreamInt64ValueStore"/> class.
        /// </summary>
        public StreamInt64ValueStore(int elementCount, ushort elementSize, long offsetFirstElement,
            long offsetDeltaNextElement, ulong mask, int shift, ulong signBitMask, Stream dataStream)
            : base(elementCount, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, 
            signBitMask, dataStream)
        {
            // The base keeps the stream layout along with the mask, shift and sign-bit mask used
            // to pull out values.
            return;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamInt64ValueStore"/> class.
        /// </summary>
        /// <param name="source">The <see cref="StreamInt64ValueStore"/>, which should be used as source.</param>
        public StreamInt64ValueStore(StreamInt64ValueStore source)
            : base(source)
        {
            // The copy keeps this store's layout and the same data stream.
            return;
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Clone"/> for more information. <br/>
        /// The current state of the store is copied for the <see cref="StreamInt64ValueStore"/>.
        /// </summary>
        public override INumericValueStore Clone()
        {
            // The clone reads the same stream as this store.
            return new StreamInt64ValueStore(this);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.GetEnumerator(int,int,int)"/> for more information.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // Int64 values are read directly when the layout allows it.
            return new StreamInt64ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.CreateWritableInsertableCopy"/> for more information.
        /// </summary>
        public override INumericValueStore CreateWritableInsertableCopy()
        {
            try
            {
                // Returns null rather than throwing when a copy is not allowed.
                if (!CanCreateWritableInsertableCopy)
                    return null;

                // The whole stream is read into memory for the copy.
                return new ListInt64ValueStore(this);
            }
            catch
            {
                // Stream errors during the copy are also turned into null.
                return null;
            }
        }
    }
}
