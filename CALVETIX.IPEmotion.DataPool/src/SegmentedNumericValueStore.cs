namespace CALVETIX.IPEmotion.DataPool
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Segmented numeric value store.
    /// </summary>
    public class SegmentedNumericValueStore : INumericValueStore, IValueStore<double>, IDisposable, IEnumerable
    {
        /// <summary>
        /// Segment Object with the same values as an Import Mapping. The information would occur twice without making
        /// it a transaction object.
        /// </summary>
        protected class Segment
        {
            /// <summary>
            /// Gets or sets the store.
            /// </summary>
            /// <value>The store.</value>
            public INumericValueStore Store { get; set; }

            /// <summary>
            /// Gets or sets the offset ValueStore.
            /// </summary>
            /// <value>The offset ValueStore.</value>
            public double OffsetValue { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="Segment"/> class.
            /// </summary>
            /// <param name="store">the store.</param>
            /// <param name="offsetValue">Offset value.</param>
            public Segment(INumericValueStore store, double offsetValue)
            {
                // The store is kept by reference, not copied, so later writes through this segment
                // reach the caller's store object.
                Store = store;
                OffsetValue = offsetValue;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Segment"/> class.
            /// </summary>
            /// <param name="source">Source.</param>
            protected Segment(Segment source)
            {
                // The copy gets its own store from Store.Clone and keeps the same offset.
                Store = source.Store.Clone();
                OffsetValue = source.OffsetValue;
            }

            /// <summary>
            /// Clears the store.
            /// </summary>
            public void Clear()
            {
                Store.Clear();
            }

            /// <summary>
            /// Clone the current Segement Object.
            /// </summary>
            /// <returns>A clone of the current object.</returns>
            public Segment Clone()
            {
                return new Segment(this);
            }
        }

        /// <summary>
        /// Implements an enumerator over the SegmentedNumericValueStore.
        /// </summary>
        public class SegmentedNumericValueStoreEnumerator : System.Collections.Generic.IEnumerator<Double>
        {
            /// <summary>
            /// Global (concatenated) index range and step. endIndex is inclusive, because MoveNext
            /// stops only once currentIndex passes it.
            /// </summary>
            private int startIndex;
            private int endIndex;
            private int increment;
            /// <summary>
            /// Global index of the value last produced. The per-segment enumerator steps by the
            /// same increment, so the two advance together.
            /// </summary>
            private int currentIndex = 0;

            private double? currentValue = null;
            private System.Collections.Generic.IEnumerator<Double> currentEnumerator = null;
            private SegmentedNumericValueStore store = null;
            private SegmentedNumericValueStore.Segment currentSegment = null;

            /// <summary>
            /// Initializes a new instance of the <see cref="SegmentedNumericValueStoreEnumerator"/> class.
            /// </summary>
            /// <param name="store">Store of SegmentedNumericValueStoreEnumerator.</param>
            /// <param name="startIndex">Start index.</param>
            /// <param name="endIndex">End index.</param>
            /// <param name="increment">Increment.</param>
            public SegmentedNumericValueStoreEnumerator(SegmentedNumericValueStore store, int startIndex, int endIndex, int increment)
            {
                this.startIndex = startIndex;
                this.endIndex = endIndex;
                this.increment = increment;
                this.store = store;
                // Reset positions the enumerator before startIndex, so construction leaves it
                // ready for the first MoveNext.
                this.Reset();
            }

            /// <summary>
            /// Gets the current value of the enumerator.
            /// </summary>
            /// <value> The current value of the enumerator.</value>
            public double Current
            {
                get
                {
                    // currentValue is set to NaN from construction on, so this cast does not
                    // throw. It reads NaN before the first MoveNext, at a gap index and after the
                    // end.
                    return (double)this.currentValue;
                }
            }

            /// <summary>
            /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
            /// </summary>
            public void Dispose()
            {
            }

            object System.Collections.IEnumerator.Current
            {
                get { return this.Current; }
            }

            /// <summary> Tries to move to the next value. </summary>
            /// <returns> True if the enumerator can move, false if the end is reached. </returns>
            public bool MoveNext()
            {
                // The global index advances first so that the fallback lookup below uses the new
                // position.
                this.currentIndex += this.increment;
                bool result = false;
                if (this.currentEnumerator != null)
                {
                    // The per-segment enumerator ends at the segment's local end computed in
                    // InitForIndex, which is already capped at endIndex.
                    result = (this.currentEnumerator.MoveNext());
                }

                if (!result)
                {
                    // Checked only once the current segment is exhausted, so the end of the whole
                    // range is detected here and not inside a segment.
                    if (this.currentIndex > this.endIndex)
                    {
                        this.currentValue = double.NaN;
                        return false;
                    }

                    // Crossing into the next segment or onto a gap. With gaps and segments of 5
                    // and 3 elements, index 5 matches no segment, so true is returned with NaN.
                    // Index 6 then opens segment 1 at local index 0. Without gaps, segment 1
                    // starts at 4, but index 4 already came from segment 0, so segment 1 is
                    // entered at index 5, local 1, and its first element is not produced.
                    this.InitForIndex(this.currentIndex);

                    // If the new inner enumerator yields nothing, currentValue stays NaN, and true
                    // is still returned.
                    if (this.currentEnumerator != null && this.currentEnumerator.MoveNext())
                    {
                        // Segment stores hold raw values. The segment offset is added on the way
                        // out, as in the indexer.
                        this.currentValue = this.currentEnumerator.Current + this.currentSegment.OffsetValue;
                    }
                }
                else
                {
                    this.currentValue = this.currentEnumerator.Current + this.currentSegment.OffsetValue;
                }

                return true;
            }

            /// <summary> Resets the enumerator to the initial state. </summary>
            public void Reset()
            {
                // Start one step before startIndex so that the first MoveNext lands exactly on it.
                this.currentIndex = startIndex - increment;
                this.currentValue = double.NaN;

                // Prepares the segment holding startIndex. If startIndex is a gap, no inner
                // enumerator exists and the first MoveNext yields NaN.
                this.InitForIndex(this.startIndex);
            }

            /// <summary>
            /// Points the enumerator at the segment that holds the global index, or at none for a
            /// gap or out-of-range index. currentValue is reset to NaN either way.
            /// </summary>
            private void InitForIndex(int index)
            {
                this.currentSegment = null;
                this.currentValue = double.NaN;
                this.currentEnumerator = null;

                int indexInSegment = 0;
                int startofSegmentIndex = 0;
                int endOfSegmentIndex = 0;

                // This uses the store's own lookup cache, so enumerating also moves the store's
                // cached segment.
                this.currentSegment = this.store.GetMatchedSegment(index, out indexInSegment);

                if (this.currentSegment != null)
                {
                    this.store.GetSegmentRange(this.currentSegment, out startofSegmentIndex, out endOfSegmentIndex);
                    // Converts the inclusive global end into the segment's local end, capped at
                    // the segment's last element. Example: endIndex 7 with segment range 6..8
                    // gives 7 - 6 = 1.
                    int rangeEnd = Math.Min(endIndex, endOfSegmentIndex) - startofSegmentIndex;
                    this.currentEnumerator = this.currentSegment.Store.GetEnumerator(indexInSegment, rangeEnd, this.increment) as IEnumerator<double>;
                }
            }
        }

        /// <summary>
        /// The list of segments.
        /// </summary>
        protected List<Segment> segmentList = new List<SegmentedNumericValueStore.Segment>();

        /// <summary>
        /// The Index in the last Segment.
        /// </summary>
        private int lastStartIndex;

        /// <summary>
        /// Gets or sets a value indicating whether a NoValue element lies between two segments.
        /// If false, consecutive segments overlap by one element.
        /// </summary>
        internal bool HasNoValueGap { get; set; }

        /// <summary>
        /// Reference counter.
        /// </summary>
        private int referenceCounter = 1;

        /// <summary>
        /// Last segment which has benn accessed.
        /// </summary>
        private SegmentedNumericValueStore.Segment lastSegment;

        /// <summary>
        /// Flag if the dispose method has already been called.
        /// </summary>
        private bool disposed;

        ////--------------------------------------------------------------------------------------------
        ////      segmentation
        ////--------------------------------------------------------------------------------------------

        /// <summary>
        /// Constructor of SegmentedNumericValueStore.
        /// </summary>
        public SegmentedNumericValueStore()
        {
            // A new store uses the gap layout: one no-value index lies between consecutive
            // segments.
            this.HasNoValueGap = true;
        }

        /// <summary>
        /// Constructor of SegmentedNumericValueStore.
        /// </summary>
        /// <param name="source">source of segmented numeric value store.</param>
        public SegmentedNumericValueStore(SegmentedNumericValueStore source)
        {
            // HasNoValueGap is taken from source. The lookup cache starts
            // empty.
            this.HasNoValueGap = source.HasNoValueGap;
            foreach (var segment in source.segmentList)
            {
                // Each segment is cloned, store included, so the copy shares no Segment object
                // with source.
                this.segmentList.Add(segment.Clone());
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SegmentedNumericValueStore" /> class.
        /// </summary>
        ~SegmentedNumericValueStore()
        {
            // Finalizer path. Dispose(false) leaves the segment stores untouched.
            this.Dispose(false);
        }

        /// <summary> Gets the number of segments </summary>
        /// <value> The number of segments </value>
        public int SegmentCount
        {
            get { return this.segmentList.Count; }
        }

        /// <summary>
        /// Insert a new segment NumericValueStore at a specific index.
        /// </summary>
        /// <param name="index">segment index.</param>
        /// <param name="store">the segment.</param>
        public void InsertSegment(int index, INumericValueStore store)
        {
            this.InsertSegment(index, store, 0.0D);
        }

        /// <summary>
        /// Insert a new segment NumericValueStore at a specific index.
        /// </summary>
        /// <param name="index">segment index.</param>
        /// <param name="store">the segment.</param>
        /// <param name="offsetValue">Offset value.</param>
        internal void InsertSegment(int index, INumericValueStore store, double offsetValue)
        {
            // Inserting shifts the global indices of every later segment.
            this.segmentList.Insert(index, new SegmentedNumericValueStore.Segment(store, offsetValue));
            this.lastSegment = null;
        }

        /// <summary>
        /// Adjust Offset Values of all Segments.
        /// </summary>
        /// <param name="segmentIndex">segment index.</param>
        /// <param name="offsetValue">offset value.</param>
        internal void AdjustOffsetValuesOfSegments(int segmentIndex, double offsetValue)
        {
            // An out-of-range segment index leaves every offset unchanged.
            if (segmentIndex < 0 || segmentIndex >= this.segmentList.Count)
            {
                return;
            }

            // Segment 0 is the reference: its offset is forced to 0, and offsetValue is added on
            // top of every later offset. Example: offsets 0, 10, 20 with offsetValue 5 become 0,
            // 15, 25.
            if (segmentIndex == 0)
            {
                this.segmentList[0].OffsetValue = 0;
                segmentIndex = 1;
                for (int index = segmentIndex; index < this.segmentList.Count; index++)
                {
                    this.segmentList[index].OffsetValue += offsetValue;
                }
            }
            else
            {
                // Any other segment takes offsetValue as its absolute offset, replacing the old
                // one. The other segments keep theirs.
                this.segmentList[segmentIndex].OffsetValue = offsetValue;
            }
        }

        /// <summary>
        /// Add a segment.
        /// </summary>
        /// <param name="store">segment before.</param>
        public void AddSegment(INumericValueStore store)
        {
            this.AddSegment(store, 0.0D);
        }

        /// <summary>
        /// Add a segment.
        /// </summary>
        /// <param name="store">segment before.</param>
        /// <param name="offsetValue">Offset value.</param>
        public void AddSegment(INumericValueStore store, double offsetValue)
        {
            this.segmentList.Add(new SegmentedNumericValueStore.Segment(store, offsetValue));
        }

        /// <summary>
        /// Gets the insert index of a numeric value store.
        /// </summary>
        /// <param name="offsetValue">offset Value.</param>
        /// <returns>index of the segment in the value store.</returns>
        public int GetSegementInsertIndex(double offsetValue)
        {
            // A negative offset goes in front of all segments.
            if (offsetValue < 0)
            {
                return 0;
            }

            // Expects segment offsets in ascending order. Example with offsets 0, 10, 20: 15 gives
            // 2, 25 gives 3 (append), and 10.005 gives -1.
            for (int index = 0; index < this.segmentList.Count; index++)
            {
                Segment currentSegment = this.segmentList[index];
                // An offset within 0.01 of an existing one counts as a duplicate. The result is
                // -1, which is not a valid insert index.
                if (Math.Abs(currentSegment.OffsetValue - offsetValue) < 1e-2)
                {
                    return -1;
                }

                if (index + 1 < this.segmentList.Count)
                {
                    Segment nextSegment = this.segmentList[index + 1];
                    if (offsetValue > currentSegment.OffsetValue && offsetValue < nextSegment.OffsetValue && Math.Abs(nextSegment.OffsetValue - offsetValue) >= 1e-2)
                    {
                        return index + 1;
                    }
                }
            }

            // An offset above every existing one, or no segments at all, means append.
            return this.segmentList.Count;
        }

        ////--------------------------------------------------------------------------------------------
        ////      Helpers
        ////--------------------------------------------------------------------------------------------

        /// <summary>
        /// Gets the segment element at a specific index.
        /// All element indices are conacenated ones.
        /// indexInSegment contains the index within segment.
        /// </summary>
        /// <param name="index">current index.</param>
        /// <param name="indexInSegment">index in a segment for output.</param>
        /// <returns>the segment.</returns>
        private Segment GetMatchedSegment(int index, out int indexInSegment)
        {
            indexInSegment = -1;

            // Fast path that skips the scan for repeated or sequential access inside one segment.
            // lastStartIndex is the global start of lastSegment and holds only while the segments
            // before it keep their order and counts.
            if (this.lastSegment != null)
            {
                // Computed before the range check. When null is returned, indexInSegment carries
                // no meaning.
                indexInSegment = index - this.lastStartIndex;

                // Store.Count bounds the range, so the gap slot after a segment never matches it.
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
                // Full scan from segment 0. Where segments overlap, a shared index matches the
                // earlier segment first.
                int indexStart = 0;
                this.lastStartIndex = 0;

                for (int index1 = 0; index1 < this.segmentList.Count; ++index1)
                {
                    Segment segment = this.segmentList[index1];
                    if (index >= indexStart && (indexStart + segment.Store.Count) > index)
                    {
                        indexInSegment = index - indexStart;
                        this.lastSegment = segment;
                        return segment;
                    }

                    // With gaps, the next segment starts one past this segment's end. Without
                    // gaps, its first element shares the index of this segment's last. Example for
                    // counts 5 and 3: the next start is 6 with gaps and 4 without.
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
        /// <param name="segmentIndex">INDEX of the segment.</param>
        /// <param name="startIndex">STARTINDEX for output.</param>
        /// <param name="endIndex">ENDINDEX for output.</param>
        public void GetSegmentRange(int segmentIndex, out int startIndex, out int endIndex)
        {
            // Uses the same start arithmetic as GetMatchedSegment. segmentIndex must lie in
            // 0..SegmentCount-1, or the final list lookup throws.
            startIndex = 0;
            for (int index = 0; index < segmentIndex; index++)
            {
                var store = this.segmentList[index].Store;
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

        /// <summary>
        /// Gets the segment range at a specific index.
        /// </summary>
        /// <param name="segment">Segment object.</param>
        /// <param name="startIndex">STARTINDEX from output.</param>
        /// <param name="endIndex">ENDINDEX for output.</param>
        private void GetSegmentRange(Segment segment, out int startIndex, out int endIndex)
        {
            // The segment must be in segmentList. Otherwise IndexOf gives -1, and the range lookup
            // throws.
            int segmentIndex = this.segmentList.IndexOf(segment);
            this.GetSegmentRange(segmentIndex, out startIndex, out endIndex);
        }

        /// <summary>
        /// Gets the segment implicit delta.
        /// </summary>
        /// <param name="segmentIndex">index of segment.</param>
        /// <returns>delta value.</returns>
        public double GetSegmentImplicitDelta(int segmentIndex)
        {
            INumericValueStore segmentStore = this.segmentList[segmentIndex].Store;

            return segmentStore.ImplicitDeltaValue;
        }

        /// <summary> Gets a value indicating whether completely implicit or not. </summary>
        /// <value> True if this all segments are implicit, false if not. </value>
        public bool IsSegmentedImplicit
        {
            get
            {
                // True only if every segment is implicit and all share one delta. With no
                // segments, ImplicitDeltaValue reads segmentList[0] and throws.
                foreach (Segment segment in segmentList)
                {
                    if (!segment.Store.IsImplicit)
                    {
                        return false;
                    }
                }

                // NaN here means the segment deltas differ.
                return !double.IsNaN(ImplicitDeltaValue);
            }
        }

        /// <summary> Gets an enumerator. </summary>
        /// <returns> The enumerator. </returns>
        public IEnumerator GetEnumerator()
        {
            // Covers the whole range, with inclusive end Count - 1 and step 1.
            return this.GetEnumerator(0, this.Count - 1, 1);
        }

        /// <summary> Gets an enumerator. </summary>
        /// <param name="startIndex"> Zero-based index of the start. </param>
        /// <param name="endIndex"> Zero-based index of the end. </param>
        /// <param name="increment"> The increment. </param>
        /// <returns> The enumerator. </returns>
        public IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
        {
            return new SegmentedNumericValueStore.SegmentedNumericValueStoreEnumerator(this, startIndex, endIndex, increment);
        }

        /// <summary> Gets the number of elements. </summary>
        /// <value> The total number of elements. </value>
        public int Count
        {
            get
            {
                // Worked numbers for counts 5 and 3: with gaps, 5 + 3 + 1 = 9, because the gap
                // slot counts. Overlapping, 5 + 3 - 1 = 7, because the shared element counts once.
                int count = 0;
                foreach (Segment segment in this.segmentList)
                {
                    count += segment.Store.Count;
                }

                if (this.HasNoValueGap)
                {
                    count += Math.Max(this.segmentList.Count - 1, 0);
                }
                else
                {
                    count -= Math.Max(this.segmentList.Count - 1, 0);
                }

                return count;
            }
        }

        /// <summary> Gets or sets the reference count. </summary>
        /// <value> Number of references for this store. </value>
        public int ReferenceCounter
        {
            get
            {
                return this.referenceCounter;
            }

            set
            {
                // Never below 1: zero or negative values are stored as 1.
                if (value <= 1)
                {
                    this.referenceCounter = 1;
                }
                else
                {
                    this.referenceCounter = value;
                }
            }
        }

        /// <summary> Absolute time correction. </summary>
        /// <param name="correctionValue"> The correction value. </param>
        public void AbsoluteTimeCorrection(double correctionValue)
        {
            foreach (Segment segment in this.segmentList)
            {
                segment.Store.AbsoluteTimeCorrection(correctionValue);
            }
        }

        /// <summary> Gets a value indicating whether this object is file mapped. </summary>
        /// <value> True if this object is file mapped, false if not. </value>
        public bool IsFullFileMapped
        {
            // All returns true for an empty segment list.
            get { return this.segmentList.All(segment => segment.Store.IsFullFileMapped); }
        }

        /// <summary> Gets or sets the zero-based index of this object. </summary>
        /// <param name="index"> The index. </param>
        /// <returns> The indexed item. </returns>
        public double this[int index]
        {
            get
            {
                int indexInSegment = -1;
                SegmentedNumericValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
                if (segment != null)
                {
                    // Stores hold raw values. The offset is added on read and subtracted on write,
                    // so a value written here reads back unchanged.
                    return segment.Store[indexInSegment]+segment.OffsetValue;
                }

                // A gap or out-of-range index reads as NaN. The setter below ignores such an
                // index.
                return double.NaN;
            }

            set
            {
                int indexInSegment = -1;
                SegmentedNumericValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
                if (segment != null)
                {
                    (segment.Store)[indexInSegment] = value-segment.OffsetValue;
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

        /// <summary> Gets a value indicating whether this object is implicit. </summary>
        /// <value> True if this object is implicit, false if not. </value>
        public bool IsImplicit
        {
            get { return false; }
        }

        /// <summary> Removes all items from the list. </summary>
        public void Clear()
        {
            // Clear is called on every segment store before the list is emptied, so it also
            // reaches any other holder of the same store object.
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
            // Removes from one segment only, so later global indices shift down by one. A gap
            // index is ignored.
            int indexInSegment = -1;
            SegmentedNumericValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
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
        public void Add(double item)
        {
            // Appends to the last segment, stored minus that segment's offset. With no segments,
            // the item is dropped.
            if (this.segmentList.Count > 0)
            {
                SegmentedNumericValueStore.Segment segment = this.segmentList[segmentList.Count - 1];
                if (segment != null)
                {
                    (segment.Store).Add(item-segment.OffsetValue);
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
        public void Insert(int index, double item)
        {
            // Only an index inside a segment inserts. A gap index or an index at or beyond Count
            // is ignored, so this cannot append.
            int indexInSegment = -1;
            SegmentedNumericValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
            if (segment != null)
            {
                (segment.Store).Insert(indexInSegment, item-segment.OffsetValue);
            }
        }

        #region extention NumericValueStore

        /// <summary>
        /// Gets the binary representation of an element in this NumericValueStore.
        /// </summary>
        /// <param name="index">the index in the NumericValueStore array [null].</param>
        /// <returns>the binary element.</returns>
        public byte[] GetBinaryElement(int index)
        {
            int indexInSegment = -1;
            SegmentedNumericValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
            if (segment != null)
            {
                // Returns the raw stored bytes. Unlike the indexer, no segment offset is applied.
                return (segment.Store).GetBinaryElement(indexInSegment);
            }

            return null;
        }

        /// <summary>
        /// Converts a double value to the binary element format of this NumericValueStore.
        /// </summary>
        /// <param name="value">the value to convert.</param>
        /// <returns>the binary element.</returns>
        public byte[] ConvertDoubleValueToBinaryElement(double value)
        {
            int indexInSegment = -1;
            // Uses the binary format of the segment holding global element 0, and returns null
            // when there is none. The lookup also moves the cache.
            SegmentedNumericValueStore.Segment segment = this.GetMatchedSegment(0, out indexInSegment);
            if (segment != null)
            {
                return (segment.Store).ConvertDoubleValueToBinaryElement(value);
            }

            return null;
        }

        /// <summary>
        /// Sets the binary element on a specific position.
        /// The binary data is checked for correct size and NumericValueStore-Type.
        /// </summary>
        /// <param name="index">the index in the NumericValueStore array [null].</param>
        /// <param name="binaryElement">the element to store.</param>
        public virtual void SetBinaryElement(int index, byte[] binaryElement)
        {
            int indexInSegment = -1;
            SegmentedNumericValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
            if (segment != null)
            {
                (segment.Store).SetBinaryElement(indexInSegment, binaryElement);
            }
        }

        /// <summary> Gets the index-th element of this NumericValueStore as discrete value. </summary>
        /// <param name="index"> Zero-based index of the element. </param>
        /// <returns> Element at index as integer. </returns>
        public long GetDiscreteValue(int index)
        {
            int indexInSegment = -1;
            SegmentedNumericValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
            if (segment != null)
            {
                // The offset is truncated toward zero before adding. Example: offset 2.7 adds 2
                // here, and SetDiscreteValue subtracts the same 2.
                return (segment.Store).GetDiscreteValue(indexInSegment)+(long)segment.OffsetValue;
            }

            // A gap or out-of-range index reads as 0.
            return 0;
        }

        /// <summary> Sets the index-th element of this NumericValueStore as discrete value. </summary>
        /// <param name="index"> Zero-based index of the element. </param>
        /// <param name="DiscreteValue"> Element at index as integer. </param>
        public void SetDiscreteValue(int index, long DiscreteValue)
        {
            int indexInSegment = -1;
            SegmentedNumericValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
            if (segment != null)
            {
                (segment.Store).SetDiscreteValue(indexInSegment, DiscreteValue - (long)segment.OffsetValue);
            }
        }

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
            SegmentedNumericValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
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
            SegmentedNumericValueStore.Segment segment = this.GetMatchedSegment(index, out indexInSegment);
            if (segment != null)
            {
                (segment.Store).SetNoValue(indexInSegment);
            }
        }

        /// <summary> Sets the binary no_value value to be used for serialization. </summary>
        /// <param name="binaryNoValueValue"> The binary no_value value. </param>
        public void SetBinaryNoValueValue(byte[] binaryNoValueValue)
        {
            foreach (var segement in this.segmentList)
            {
                segement.Store.SetBinaryNoValueValue(binaryNoValueValue);   
            }
        }

        /// <summary> Gets the binary no_value value to be used for serialization. </summary>
        /// <returns> The binary no_value value. </returns>
        public byte[] GetBinaryNoValueValue()
        {
            byte[] noValueValue = null;
            foreach (var segment in this.segmentList)
            {
                // The first non-null value among the segments wins. Null if no segment has one.
                noValueValue = segment.Store.GetBinaryNoValueValue();

                if (noValueValue != null)
                {
                    break;
                }
            }

            return noValueValue;
        }

        /// <summary> Sets the no value value. </summary>
        /// <param name="noValueValue"> The no value value. </param>
        public void SetNoValueValue(double noValueValue)
        {
            foreach (var segment in this.segmentList)
            {
                segment.Store.SetNoValueValue(noValueValue);
            }
        }

        /// <summary> Gets the no value value. </summary>
        /// <returns> The no value value. </returns>
        public double GetNoValueValue()
        {
            double value = double.NaN;

            foreach (var segment in this.segmentList)
            {
                // The first segment value that is not NaN wins. NaN if there is none.
                value = segment.Store.GetNoValueValue();
            
                if (!double.IsNaN(value))
                {
                    break;
                }
            }

            return value;
        }

        /// <summary>is is no implicit store so use the inverted IsImplicit to test if implicit .</summary>
        /// <value>Start value if implicit.</value>
        public virtual double ImplicitStartValue
        {
            get
            {
                // Always NaN: no start value is exposed for the concatenation.
                return double.NaN;
            }
        }

        /// <summary>is is no implicit store so use the inverted IsImplicit to test if implicit.</summary>
        /// <value>Delta value if implicit.</value>
        public virtual double ImplicitDeltaValue
        {
            get
            {
                // Needs at least one segment. Deltas are compared exactly, without tolerance.
                // double.Equals treats NaN as equal to NaN, so segments that all have a NaN delta
                // give NaN.
                double implicitDeltaValue = this.segmentList[0].Store.ImplicitDeltaValue;
                for (int i = 1; i < this.segmentList.Count; i++)
                {
                    Segment segment = this.segmentList[i];
                    if (!segment.Store.ImplicitDeltaValue.Equals(implicitDeltaValue))
                    {
                        return Double.NaN;
                    }
                }

                return implicitDeltaValue;
            }
        }

        /// <summary>Gets a value indicating whether the NumericValueStore is binary and therefore allows extraction/set of SERIALIZABLE_ELEMENTs.</summary>
        /// <value>true if stores are of same type and offsets are the same.</value>
        public bool IsBinaryConsistent
        {
            get
            {
                INumericValueStore firstSegmentStore = null;
                foreach (Segment segmentItem in this.segmentList)
                {
                    // Null segments or stores are skipped. An empty list counts as consistent.
                    if (segmentItem != null && segmentItem.Store != null)
                    {
                        if (!segmentItem.Store.IsBinaryConsistent)
                        {
                            return false;
                        }

                        // Because of the Numericvaluestore structure we can not access the smoothing stores with this offset addition
                        // mechanism. Therefore we have to refuse the binary consistent flag in case of at least one
                        // segment offset not being zero.
                        if (segmentItem.OffsetValue != 0)
                        {
                            return false;
                        }

                        // Every store must have the same runtime type as the first non-null store.
                        if (firstSegmentStore == null)
                        {
                            firstSegmentStore = segmentItem.Store;
                        }
                        else if (firstSegmentStore.GetType() != segmentItem.Store.GetType())
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Gets IsThreadedAccessQualified.
        /// </summary>
        /// <value>The qualification.</value>
        public bool IsThreadedAccessQualified
        {
            get
            {
                foreach (Segment segmentItem in this.segmentList)
                {
                    if (segmentItem != null && segmentItem.Store != null)
                    {
                        if (!segmentItem.Store.IsThreadedAccessQualified)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }


        /// <summary>Creates a clone.</summary>
        /// <returns>A copy of the current NumericValueStore.</returns>
        public INumericValueStore Clone()
        {
            return new SegmentedNumericValueStore(this);
        }

        /// <summary>Gets the size of the element.</summary>
        /// <value>Size of the element.</value>
        public int ElementSize
        {
            get 
            {
                // The element size comes from the first segment only, and is 0 with no segments.
                if (this.SegmentCount <= 0)
                {
                    return 0;
                }
                else
                {
                    return this.segmentList[0].Store.ElementSize;
                }
            }
        }

        /// <summary>Gets value indicating whether this is a writable insertable copy.</summary>
        /// <value>False because a segmented store generally is not... </value>
        public virtual bool CanCreateWritableInsertableCopy
        {
            get { return false; }
        }

        /// <summary>Creates a writable insertable copy.</summary>
        /// <returns>null because we could not provide it.</returns>
        public virtual INumericValueStore CreateWritableInsertableCopy()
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
            // Clearing is done, so the finalizer is not needed any more.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
