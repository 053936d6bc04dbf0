namespace CALVETIX.IPEmotion.DataPool
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// Segmented block value store.
    /// </summary>
    public class SegmentedBlockValueStore : IBlockValueStore, IValueStore<byte[]>, IDisposable, IEnumerable
    {
        /// <summary>
        /// Segment Object with the same values as an Import Mapping. The information would occur twice without making
        /// it a transaction object.
        /// </summary>
        protected class Segment
        {
            private IBlockValueStore store;

            /// <summary>
            /// Gets or sets the store.
            /// </summary>
            /// <value>The store.</value>
            public IBlockValueStore Store
            {
                get
                {
                    return store;
                }

                set
                {
                    store = value;
                }
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Segment"/> class.
            /// </summary>
            /// <param name="store">the store.</param>
            public Segment(IBlockValueStore store)
            {
                this.store = store;
            }

            /// <summary>
            /// Clears the store.
            /// </summary>
            public void Clear()
            {
                // Clears the store object itself, which also reaches any other holder of it.
                store.Clear();
            }
        }
      
        /// <summary>
        /// the list of segments.
        /// </summary>
        protected List<Segment> segmentList = new List<SegmentedBlockValueStore.Segment>();

        /// <summary>
        /// Gets or sets a value indicating whether a NoValue element lies between two segments.
        /// If false, consecutive segments overlap by one element.
        /// </summary>
        internal bool HasNoValueGap { get; set; }

        /// <summary>
        /// lat start index.
        /// </summary>
        private int? lastStartIndex = null;

        /// <summary>
        /// The last segment which was used.
        /// </summary>
        private Segment lastSegment;
      
        /// <summary>
        /// Flag if the dispose method is called multiple times. Just a safety flag.
        /// </summary>
        private bool disposed;

        ////--------------------------------------------------------------------------------------------
        ////      segmentation
        ////--------------------------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="SegmentedBlockValueStore"/> class.
        /// Constructor .
        /// </summary>
        public SegmentedBlockValueStore()
        {
            // A new store uses the gap layout: one no-value index lies between consecutive
            // segments.
            this.HasNoValueGap = true;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SegmentedBlockValueStore" /> class.
        /// Destroctor.
        /// </summary>
        ~SegmentedBlockValueStore()
        {
            // Finalizer path. Dispose(false) leaves the segment stores untouched.
            this.Dispose(false);
        }

        /// <summary> Gets the number of segments . </summary>
        /// <value> The number of segments . </value>
        public int SegmentCount
        {
            get { return this.segmentList.Count; }
        }

        /// <summary>
        /// Insert a new segment NumericValueStore at a specific index.
        /// </summary>
        /// <param name="index">segment index.</param>
        /// <param name="store">the segment.</param>
        public void InsertSegment(int index, IBlockValueStore store)
        {
            // Inserting shifts the global indices of every later segment.
            this.segmentList.Insert(index, new SegmentedBlockValueStore.Segment(store));
            this.lastSegment = null;
            this.lastStartIndex = null;
        }

        /// <summary>
        /// Add a segment.
        /// </summary>
        /// <param name="store">segment before.</param>
        public void AddSegment(IBlockValueStore store)
        {
            this.segmentList.Add(new SegmentedBlockValueStore.Segment(store));
        }

        ////--------------------------------------------------------------------------------------------
        ////      Helpers
        ////--------------------------------------------------------------------------------------------

        /// <summary>
        /// Gets the segment element at a specific index
        /// all element indices are conacenated ones.
        /// indexInSegment contains the index within segment.
        /// </summary>
        /// <param name="index">current index.</param>
        /// <param name="indexInSegment">index in a segment for output.</param>
        /// <returns>the segment.</returns>
        private Segment GetMatchedSegment(int index, out int indexInSegment)
        {
            indexInSegment = -1;
            // Fast path. lastStartIndex is null until the first full scan, so the cache is skipped
            // until then. Its value holds only while the segments before lastSegment keep their
            // order and counts.
            if (this.lastSegment != null && this.lastStartIndex.HasValue)
            {
                // Computed before the range check. When null is returned, indexInSegment carries
                // no meaning.
                indexInSegment = index - this.lastStartIndex.Value;
                if (index >= this.lastStartIndex && (this.lastStartIndex + this.lastSegment.Store.Count) > index)
                {
                    return this.lastSegment;
                }
                else
                {
                    this.lastSegment = null;
                }
            }

            if (this.lastSegment == null)
            {
                int indexStart = 0;
                // Full scan from segment 0. Where segments overlap, a shared index matches the
                // earlier segment first.
                this.lastStartIndex = 0;
                for (int indexCurrentSegment = 0; indexCurrentSegment < this.segmentList.Count; indexCurrentSegment++)
                {
                    Segment segment = this.segmentList[indexCurrentSegment];
                    if (index >= indexStart && (indexStart + segment.Store.Count) > index)
                    {
                        indexInSegment = index - indexStart;
                        this.lastSegment = segment;
                        return segment;
                    }

                    // With gaps, the next segment starts one past this one's end. Without gaps, it
                    // shares this one's last index. Example for counts 4 and 2: the next start is
                    // 5 with gaps and 3 without.
                    if (this.HasNoValueGap)
                    {
                        indexStart += segment.Store.Count + 1;
                    }
                    else
                    {
                        indexStart += segment.Store.Count - 1;
                    }

                    // Kept equal to the start of the segment examined next, so on a match it is
                    // the matched segment's start.
                    this.lastStartIndex = indexStart;
                }
            }

            // Reached for a gap index, a negative index, or an index past the last segment.
            return null;
        }

        /// <summary>
        /// Gets the segment range at a specific index.
        /// </summary>
        /// <param name="segmentIndex">Index of the segment.</param>
        /// <param name="startIndex">STARTINDEX for output.</param>
        /// <param name="endIndex">ENDINDEX for output.</param>
        public void GetSegmentRange(int segmentIndex, out int startIndex, out int endIndex)
        {
            // segmentIndex must lie in 0..SegmentCount-1, or the final list lookup throws.
            startIndex = 0;
            for (int indexCurrentSegment = 0; indexCurrentSegment < segmentIndex; indexCurrentSegment++)
            {
                IBlockValueStore store = this.segmentList[indexCurrentSegment].Store;
                if (this.HasNoValueGap)
                {
                    startIndex += store.Count + 1;
                }
                else
                {
                    startIndex += store.Count - 1;
                }
            }

            // Inclusive end. An empty segment gives endIndex = startIndex - 1.
            endIndex = startIndex + this.segmentList[segmentIndex].Store.Count - 1;
        }

        /// <summary> Gets an enumerator. </summary>
        /// <returns> The enumerator. </returns>
        public IEnumerator GetEnumerator()
        {
            // Count is re-read on every pass, and each element costs one segment lookup. Gap
            // indices yield null.
            for (int index = 0; index < this.Count; index++)
            {
                yield return this[index];
            }
        }

        /// <summary> Gets the number of elements. </summary>
        /// <value> The total number of elements. </value>
        public int Count
        {
            get
            {
                // Worked numbers for counts 4 and 2: with gaps, 4 + 2 + 1 = 7. Overlapping, 4 + 2
                // - 1 = 5.
                int count = 0;
                if (this.segmentList.Count == 0)
                {
                    return count;
                }

                foreach (Segment segment in this.segmentList)
                {
                    count += segment.Store.Count;
                }

                if (this.HasNoValueGap)
                {
                    count += (this.segmentList.Count - 1);
                }
                else
                {
                    count -= (this.segmentList.Count - 1);
                }

                return count;
            }
        }

        /// <summary> Gets or sets the zero-based index of this object. </summary>
        /// <param name="index"> The index. </param>
        /// <returns> The indexed status. </returns>
        public byte[] this[int index]
        {
            get
            {
                int indexInSegment = -1;
                SegmentedBlockValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
                if (segment != null)
                {
                    // Blocks are returned as the segment holds them. Block segments carry no
                    // offset.
                    return segment.Store[indexInSegment];
                }

                // A gap or out-of-range index reads as null. The setter below ignores such an
                // index.
                return null;
            }

            set
            {
                int indexInSegment = -1;
                SegmentedBlockValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
                if (segment != null)
                {
                    (segment.Store)[indexInSegment] = value;
                }
            }
        }

        /// <summary> Gets a value indicating whether this object is fixed size. </summary>
        /// <value> True if this object is fixed size, false if not. </value>
        public bool IsFixedSize
        {
            get { return true; }
        }

        /// <summary> Gets a value indicating whether this object is read only. </summary>
        /// <value> True if this object is read only, false if not. </value>
        public bool IsReadOnly
        {
            get { return true; }
        }

        /// <summary> Removes all items from the list. </summary>
        public void Clear()
        {
            foreach (var segment in this.segmentList)
            {
                segment.Clear();
            }

            this.segmentList.Clear();
        }

        /// <summary> Removes the <see cref="T:System.Collections.IList"/> item at the specified index. </summary>
        /// <param name="index"> The zero-based index of the item to remove. </param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        ///   <paramref name="index"/> is not a valid index in the
        ///   <see cref="T:System.Collections.IList"/>. </exception>
        /// <exception cref="T:System.NotSupportedException">
        ///   The <see cref="T:System.Collections.IList"/> is read-only.-or- The <see cref="T:System.Collections.IList"/>
        ///   has a fixed size. </exception>
        public void RemoveAt(int index)
        {
            int indexInSegment = -1;
            SegmentedBlockValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
            // Removes from one segment only, so later global indices shift down by one. A gap
            // index is ignored.
            if (segment != null)
            {
                segment.Store.RemoveAt(indexInSegment);
            }
        }

        /// <summary> Adds an object to the end of the <see cref="T:System.Collections.IList"/>. </summary>
        /// <param name="item"> The object to add to the <see cref="T:System.Collections.IList"/>. </param>
        /// <exception cref="T:System.NotSupportedException">
        ///   The <see cref="T:System.Collections.IList"/> is read-only.-or- The <see cref="T:System.Collections.IList"/>
        ///   has a fixed size. </exception>
        public void Add(byte[] item)
        {
            // Appends to the last segment. With no segments, the item is dropped.
            if (this.segmentList.Count > 0)
            {
                SegmentedBlockValueStore.Segment segment = this.segmentList[segmentList.Count - 1];
                if (segment != null)
                {
                    (segment.Store).Add(item);
                }
            }
        }

        /// <summary> Inserts an item to the <see cref="T:System.Collections.IList"/> at the specified index. </summary>
        /// <param name="index"> The zero-based index at which <paramref name="item"/> should be inserted. </param>
        /// <param name="item">
        ///   The object to insert into the
        ///   <see cref="T:System.Collections.IList"/>.
        /// </param>
        /// <exception cref="T:System.NotSupportedException">
        ///   The <see cref="T:System.Collections.IList"/> is read-only.-or- The <see cref="T:System.Collections.IList"/>
        ///   has a fixed size. </exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        ///   <paramref name="index"/> is not a valid index in the
        ///   <see cref="T:System.Collections.IList"/>. </exception>
        /// <exception cref="T:System.ArgumentException">
        ///   If the type of the value is not supported by the corresponding store
        /// </exception>
        public void Insert(int index, byte[] item)
        {
            int indexInSegment = -1;
            SegmentedBlockValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
            // A gap index or an index at or beyond Count is ignored, so this cannot append.
            if (segment != null)
            {
                (segment.Store).Insert(indexInSegment, item);
            }
        }

        #region IBlockValueStore Member

        /// <summary>Gets a value indicating whether is this stores No_Value semantic used.</summary>
        /// <value>No_Value semantic used.</value>
        public bool IsNoValueUsed
        {
            get
            {
                bool noValueIsUsed = false;
                foreach (var segment in this.segmentList)
                {
                    // True as soon as any one segment uses No_Value. False with no segments.
                    noValueIsUsed = segment.Store.IsNoValueUsed;

                    if (noValueIsUsed)
                    {
                        break;
                    }
                }

                return noValueIsUsed;
            }
        }

        /// <summary>Test if the element at the specified index is No_Value.</summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        /// <returns>True if No_Value.</returns>
        public bool IsNoValue(int index)
        { 
            int indexInSegment = -1;
            SegmentedBlockValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
            if (segment != null)
            {
                return (segment.Store).IsNoValue(indexInSegment);
            }

            // A gap or out-of-range index is reported as No_Value.
            return true;
        }

        /// <summary>Sets an element to No_Value.</summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        public void SetNoValue(int index)
        {
            int indexInSegment = -1;
            SegmentedBlockValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
            if (segment != null)
            {
                (segment.Store).SetNoValue(indexInSegment);
            }
        }

        /// <summary>Sets the no value value.</summary>
        /// <param name="NoValueValue">THe no value value.</param>
        public void SetNoValueValue(byte[] NoValueValue)
        {
            foreach (var segment in this.segmentList)
            {
                segment.Store.SetNoValueValue(NoValueValue);
            }
        }

        /// <summary>Gets the no value value.</summary>
        /// <returns>the no value value as byte[].</returns>
        public byte[] GetNoValueValue()
        {
            byte[] value = null;

            foreach (var segment in this.segmentList)
            {
                // The first non-null value among the segments wins. Null if no segment has one.
                value = segment.Store.GetNoValueValue();

                if (value != null)
                {
                    break;
                }
            }

            return value;
        }

        /// <summary> Gets a Image from the specified Index.</summary>
        /// <param name="index"> The index. </param>
        /// <returns> The image. </returns>
        public Image GetImage(int index)
        {
            int indexInSegment = -1;
            SegmentedBlockValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
            if (segment != null)
            {
                return (segment.Store).GetImage(indexInSegment);
            }

            // A gap or out-of-range index gives no image.
            return null;
        }
        #endregion

        #region IValueStoreFactoryMember Member

        /// <summary>
        /// Gets a value indicating whether this can create a writable insertable copy.
        /// </summary>
        /// <value>if true then CreateWritableInsertableCopy yields a non-null value.</value>
        public virtual bool CanCreateWritableInsertableCopy
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a writable insertable copy - this yields null if CanCreateWritableInsertableCopy returns false. 
        /// </summary>
        /// <returns>The Writable InsertableCopy or null if this can not be provided.</returns>
        public virtual IBlockValueStore CreateWritableInsertableCopy()
        {
            return null;
        }

        #endregion

        #region IDisposable Member

        /// <summary>Implementation of the dispose pattern.</summary>
        /// <param name="disposing">flag.</param>
        protected void Dispose(bool disposing)
        {
            // The flag makes repeated calls clear only once.
            if (!this.disposed && disposing)
            {
                this.Clear();
            }

            this.disposed = true;
        }

        /// <summary>Dispose interface.</summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
