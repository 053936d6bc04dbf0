using System;
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Represents an <see cref="ArrayInt64ValueStore"/> stored in memory as an array.
    /// </summary>
    public class ArrayInt64ValueStore : NumericArrayValueStore<Int64>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayInt64ValueStore"/> class.
        /// </summary>
        public ArrayInt64ValueStore(int count) : base(count)
        {
            // The array length is fixed by count.
            return;
        }

        /// <summary>
        /// Copy constructor, which will copy the content of the source to a new instance.
        /// </summary>
        public ArrayInt64ValueStore(ArrayInt64ValueStore source) : base(source)
        {
            return;
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Clone"/> for more information. <br/>
        /// The current state of the store is copied for the <see cref="ArrayInt64ValueStore"/>.
        /// </summary>
        public override INumericValueStore Clone()
        {
            // The clone gets its own copy of the elements.
            return new ArrayInt64ValueStore(this);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.GetEnumerator(int,int,int)"/> for more information.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // Each call builds a new enumerator with the Int64 type operation.
            return new ArrayInt64ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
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

                // The list copy lifts the fixed size limit of the array.
                return new ListInt64ValueStore(this);
            }
            catch
            {
                // Any failure while copying is also turned into null.
                return null;
            }
        }
    }
}
