using System;
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Holds a Value Store which is used as a wrapper for a variable sized block (VSB).<br/>
    /// The Store wraps the VSB by providing the time values of the VSB.
    /// </summary>
    public class VariableSizedBlockInt64ValueStore : NumericValueStore<Int64>
    {
        /// <summary>
        /// This store holds no values of its own; every read is passed to this block store.
        /// </summary>
        private StreamVariableSizedBlockValueStore blockValueStore;

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableSizedBlockInt64ValueStore"/> class.
        /// </summary>
        public VariableSizedBlockInt64ValueStore(StreamVariableSizedBlockValueStore blockValueStore)
        {
            // The block store is kept by reference, not copied.
            this.blockValueStore = blockValueStore;
        }

        /// <summary>
        /// Copy Contructor which initialized the variable of the class with the passed source.
        /// </summary>
        /// <param name="source">the variable which is used to initialize all variable of the class.<br/>
        /// Must not be null !</param>
        public VariableSizedBlockInt64ValueStore(VariableSizedBlockInt64ValueStore source)
        {
            // The copy shares the same block store, so both instances see the same data.
            this.blockValueStore = source.blockValueStore;
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Clone"/> for more information. <br />
        /// The current state of the store is copied for the <see cref="VariableSizedBlockInt64ValueStore"/>.
        /// </summary>
        public override INumericValueStore Clone()
        {
            // The clone shares the block store with this instance.
            return new VariableSizedBlockInt64ValueStore(this);
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Count"/> for more information.
        /// </summary>
        public override int Count
        {
            // Throws after Clear, since Clear sets the block store to null.
            get { return blockValueStore.Count; }
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.this[int]"/> for more information.
        /// </summary>
        public override Int64 this[int index]
        {
            // return the time, as we cannot return any values from the VSB using this store
            get { return blockValueStore.GetTime(index); }
            // Writes are ignored without any error, which fits IsReadOnly returning true.
            set { return; }
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.Clear"/> for more information.
        /// </summary>
        public override void Clear()
        {
            // Clearing drops only this store's reference; the block store itself is not changed.
            // After this, Count and the indexer throw.
            blockValueStore = null;
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.IsReadOnly"/> for more information.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.IsThreadedAccessQualified"/> for more information.
        /// </summary>
        public override bool IsThreadedAccessQualified
        {
            // Reported as not qualified for access from several threads.
            get { return false; }
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.GetEnumerator"/> for more information.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            // Count is read again on every pass, so each step calls the block store.
            for (int i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.GetEnumerator(int,int,int)"/> for more information.
        /// </summary>
        public override IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            // endIndex is left out here, unlike the implicit enumerators, which include the end
            // value. The increment must be positive or the loop never ends.
            for (int i = startIndex; i < endIndex; i += increment)
            {
                yield return this[i];
            }
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.CanCreateWritableInsertableCopy"/> for more information.
        /// </summary>
        public override bool CanCreateWritableInsertableCopy
        {
            get
            {
                // Always true, so a copy is tried every time.
                return true;
            }
        }

        /// <summary>
        /// See <see cref="NumericValueStore{T}.CreateWritableInsertableCopy"/> for more information.
        /// </summary>
        public override INumericValueStore CreateWritableInsertableCopy()
        {
            try
            {
                if (!CanCreateWritableInsertableCopy)
                    return null;

                // The times are read into a new list, making a copy that can be written to and is
                // separate from the block store.
                return new ListInt64ValueStore(this);
            }
            catch
            {
                // Any failure while reading, including a store cleared before this call, is turned
                // into null.
                return null;
            }
        }
    }
}
