using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Array value store for 16-bit Numeric Values.
    /// </summary>
    public class ArrayInt16ValueStore : NumericArrayValueStore<short>
    {
        #region Constructors

        /// <summary>
        /// Constructor with initial memory storage in the form of the value count.
        /// </summary>
        /// /// <param name="count">Amount of values.</param>
        public ArrayInt16ValueStore(int count)
            : base(count)
        { }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// /// <param name="source">Source value store.</param>
        public ArrayInt16ValueStore(ArrayInt16ValueStore source)
            : base(source)
        { }

        #endregion

        #region Public methods

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>The clone.</returns>
        public override INumericValueStore Clone()
        {
            // The copy constructor is used so the clone keeps the element type and the
            // array-backed storage.
            return new ArrayInt16ValueStore(this);
        }

        /// <summary>
        /// Implementation of the <see cref="System.Collections.IEnumerable"/> interface.
        /// </summary>
        /// <param name="startIndex">First index in value store (inclusive).</param>
        /// <param name="endIndex">Last index in value store(inclusive).</param>
        /// <param name="increment">Increment for stepping in value store.</param>
        /// <returns><see cref="System.Collections.IEnumerator"/> containing specified values.</returns>
        public override System.Collections.IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new ArrayInt16ValueStoreEnumerator(this, typeOperation, startIndex, endIndex, increment);
        }

        /// <summary>
        /// Factory method to retrieve an <see cref="INumericValueStore"/> implementation, which supports write as well insert operations.
        /// No matter whether this instance supports <see cref="NumericValueStore{T}.CanInsert"/> or <see cref="NumericValueStore{T}.CanWrite"/> or not.
        /// In case of state boxed instances can return null.
        /// </summary>
        /// <remarks>
        /// The implementation of <see cref="ArrayInt16ValueStore"/> just provides a <see cref="ListInt16ValueStore"/>,
        /// because this implementation is flexible enought to support insertion and writing.
        /// In case of a <see cref="StreamInt16ValueStore"/> instance the implementation would convert to a <see cref="MemoryMappedInt16ValueStore"/> for instance
        /// because this implementation supports insertion and writing. 
        /// This method takes care of file ref counts when converting a stream based into a memory based instance.
        /// The goal is always to get a write and an insertable instance back.
        /// </remarks>
        /// <returns>A <see cref="INumericValueStore"/> instance, which is write and insert enabled.</returns>
        public override INumericValueStore CreateWritableInsertableCopy()
        {
            // Conversion to a list store gives a store that supports insertion and writing. A
            // failure, such as running out of memory, returns null, so callers keep the read-only
            // store.
            try
            {
                if (CanCreateWritableInsertableCopy)
                {
                    return new ListInt16ValueStore(this);
                }

                return null;
            }
            catch
            {
                // out of memory can occur here - in this case continue with read only
                return null;
            }
        }

        #endregion
    }
}
