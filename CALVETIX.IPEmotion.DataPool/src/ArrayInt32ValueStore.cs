using System;
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Represents an <see cref="ArrayInt32ValueStore"/> stored in memory as an array.
    /// </summary>
    public class ArrayInt32ValueStore : NumericArrayValueStore<Int32>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayInt32ValueStore"/> class.
        /// </summary>
        public ArrayInt32ValueStore(int count) : base(count)
        {
            // The array length is fixed by count; growth happens only through a list copy.
            return;
        }

        /// <summary>
        /// Copy constructor, which will copy the content of the source to a new instance.
        /// </summary>
        public ArrayInt32ValueStore(ArrayInt32ValueStore source) : base(source)
        {
            return;
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Clone"/> for more information. <br/>
        /// The current state of the store is copied for the <see cref="ArrayInt32ValueStore"/>.
        /// </summary>
        public override INumericValueStore Clone()
        {
            // The copy constructor copies the content, so the clone does not share elements with
            // this store.
            return new ArrayInt32ValueStore(this);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.GetEnumerator(int,int,int)"/> for more information.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // Each call builds a fresh enumerator over the shared array with the Int32 type
            // operation.
            return new ArrayInt32ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.CreateWritableInsertableCopy"/> for more information.
        /// </summary>
        public override INumericValueStore CreateWritableInsertableCopy()
        {
            try
            {
                // Null rather than an exception is returned when a copy is not allowed, so callers
                // must check the result.
                if (!CanCreateWritableInsertableCopy)
                    return null;

                // The list copy can grow and take insertions, which the fixed-size array cannot.
                return new ListInt32ValueStore(this);
            }
            catch
            {
                // Any failure during the copy is also turned into null.
                return null;
            }
        }
    }
}
