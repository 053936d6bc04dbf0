using System;
using System.Collections;
using System.IO;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Represents an <see cref="StreamInt16ValueStore"/> stored in a file or a stream.
    /// </summary>
    public class StreamInt16ValueStore : StreamNumericValueStore<Int16>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StreamInt16ValueStore"/> class.
        /// </summary>
        public StreamInt16ValueStore(int elementCount, ushort elementSize, long offsetFirstElement,
            long offsetDeltaNextElement, ulong mask, int shift, ulong signBitMask, Stream dataStream)
            : base(elementCount, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, 
            signBitMask, dataStream)
        {
            // Construction is left entirely to the base store; this type only fixes the element
            // type to Int16 so the Int16 enumerator and list copy are chosen.
            return;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamInt16ValueStore"/> class.
        /// </summary>
        /// <param name="source">The <see cref="StreamInt16ValueStore"/>, which should be used as source.</param>
        public StreamInt16ValueStore(StreamInt16ValueStore source)
            : base(source)
        {
            return;
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Clone"/> for more information. <br/>
        /// The current state of the store is copied for the <see cref="StreamInt16ValueStore"/>.
        /// </summary>
        public override INumericValueStore Clone()
        {
            // The copy constructor hands the source to the base copy constructor, so the clone
            // holds whatever state the base chooses to copy, including its reference to the data
            // stream.
            return new StreamInt16ValueStore(this);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.GetEnumerator(int,int,int)"/> for more information.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // The typeOperation passed along is the Int16 conversion rule used by the enumerator
            // for no-value checks and generic reads.
            return new StreamInt16ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.CreateWritableInsertableCopy"/> for more information.
        /// </summary>
        public override INumericValueStore CreateWritableInsertableCopy()
        {
            try
            {
                // A store that cannot be copied yields null rather than an exception, so callers
                // must check the result.
                if (!CanCreateWritableInsertableCopy)
                    return null;

                return new ListInt16ValueStore(this);
            }
            catch
            {
                // Any failure while copying the stream into a list, such as a read error, is also
                // reported as null.
                return null;
            }
        }
    }
}
