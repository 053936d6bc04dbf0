/*
 * Stores binary elements and returns each one as a byte array by index. The backing storage is a
 * fixed array, a growable list, fixed-stride reads from a stream, length-prefixed records in a
 * memory-mapped stream, or video frames. The abstract base provides no-value detection, list
 * copying and a dispose path that runs the subclass's Clear at most once. Stream-backed stores are
 * read-only, and their writable copy is a ListBlockValueStore filled by reading every element
 * through the indexer. The variable-sized store scans its stream once at construction to count
 * records and build a bounded table of key positions. It then finds any record by bisecting that
 * table and walking forward, and it caches the last position so that sequential access walks a
 * single record per step. The motion store reuses that scheme for blocks that start with a gopSize
 * count and hands the frames to a MotionHandler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.IO;
using CALVETIX.Shared.Types;
using DataType = CALVETIX.Shared.Types.DataType;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Provides support for the binary data format space. This class is an abstract which can be
    /// overloaded by concrete data access to uniformly access the different file formats.
    /// </summary>
    public abstract class BlockValueStore : IBlockValueStore
    {
        #region IL INTERFACE

        #region PUBLIC EVENTS

        #endregion

        #region PUBLIC METHODS

        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Number of elements. ToList, IsNoValue and the copy path assume that indices 0 to Count-1
        /// are valid for the indexer.
        /// </summary>
        public abstract int Count { get; }

        #endregion

        #region EXPLICIT METHODS

        public abstract IEnumerator GetEnumerator();

        #endregion

        #region PUBLIC INDEXERS

        /// <summary>
        /// IsNoValue treats a null or empty array from this getter as no value. SetNoValue writes
        /// null through this setter, so a read-only subclass that ignores writes keeps the old
        /// value.
        /// </summary>
        public abstract byte[] this[int index] { get; set; }
        #endregion

        #endregion //ENDOF IL INTERFACE

        /// <summary>
        /// True only while noValueValue holds a non-empty pattern. SetNoValueValue keeps the two
        /// fields in step.
        /// </summary>
        protected bool isNoValueUsed;
        /// <summary>
        /// Byte pattern that marks a fixed-length element as no value. IsNoValue compares elements
        /// against it byte by byte.
        /// </summary>
        protected byte[] noValueValue;


        #region IDispose Pattern

        /// <summary>
        /// Clears the object.
        /// </summary>
        public abstract void Clear();

        // Flag: Has Dispose already been called?
        private bool disposed;

        /// <summary>
        /// The default constructor.
        /// </summary>
        protected BlockValueStore()
        {
        }

        /// <summary>
        /// The copy constructor.
        /// </summary>
        /// <param name="source">The BlockValueStore to be copied.</param>
        protected BlockValueStore(BlockValueStore source)
        {
            // Assigns the source's pattern array without cloning it, so both stores compare
            // against the same array.
            this.noValueValue = source.noValueValue;
            this.isNoValueUsed = source.isNoValueUsed;
        }

        /// <summary>
        /// The destructor.
        /// </summary>
        ~BlockValueStore()
        {
            // The finalizer path also reaches Clear, so a subclass Clear must cope with fields
            // that were never assigned, for instance after its constructor threw.
            Dispose(false);
        }

        #endregion
        #region ICollection<byte[]> Members

        /// <summary>
        /// Indicates whether the collection has a fixed size or not
        /// </summary>
        public virtual bool IsFixedSize
        {
            // Base default. ListBlockValueStore overrides it to return false.
            get { return true; }
        }

        /// <summary>
        /// Indicates whether the value store elements are read only (no insertation possible)
        /// </summary>
        public virtual bool IsReadOnly
        {
            // Base default. The stream and video stores override it to return true and ignore
            // writes through the indexer.
            get { return false; }
        }

        /// <summary>
        /// Removes the value at the given index
        /// Throws an exception if the operation can not be supported
        /// </summary>
        public virtual void RemoveAt(int index)
        {
            // Default for fixed-size stores. Only ListBlockValueStore overrides RemoveAt, Add and
            // Insert.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Adds the given data object
        /// Throws an exception if the operation can not be supported
        /// </summary>
        public virtual void Add(byte[] item)
        {
            throw new Exception("The method or operation is not implemented.");
        
        }

        /// <summary>
        /// Inserts the value at the given index
        /// Throws an exception if the operation can not be supported
        /// </summary>
        public virtual void Insert(int index, byte[] item)
        {
            throw new Exception("The method or operation is not implemented.");

        }

        /// <summary>
        /// Indicates whether a writable and insertable copy of this value store can be created.
        /// </summary>
        public virtual bool CanCreateWritableInsertableCopy
        {
            // The array and stream stores override this with true. While it is false,
            // CreateWritableInsertableCopy returns null.
            get { return false; }
        }

        /// <summary>
        /// Creates a writable and insertable copy of this value store.
        /// </summary>
        /// <returns>Writable and insertable copy of this value store</returns>
        public virtual IBlockValueStore CreateWritableInsertableCopy()
        {
            // Any exception raised while reading the elements is swallowed and turned into a null
            // result, so callers must check for null.
            try
            {
                // check whether implementation has writable copy implemented
                if (!CanCreateWritableInsertableCopy)
                    return null;

                // The list constructor copies the no-value settings and calls ToList, so every
                // element is read once through this store's indexer.
                return new ListBlockValueStore(this);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the value store content to an list.
        /// </summary>
        /// <returns>List filled with value store content</returns>
        public virtual List<byte[]> ToList()
        {
            // Count is read once. For stream stores, each this[i] below performs its own seek and
            // read.
            var count = Count;
            var list = new List<byte[]>(count);
            for (var i = 0; i < count; i++)
            {
                // Adds whatever the indexer returns. For the array and list stores that is the
                // stored array reference; for stream stores it is a freshly read buffer.
                list.Add(this[i]);
            }
            return list;
        }

        #endregion

        #region IValueStore<byte[]> Members

        /* ARCUSONE-485
         * NoValueUsed bezieht sich nur auf Felder mit einer fixen Länge.
         * NoData wird immer mitgeführt z. B. StringValueStore nicht im Block Mess.Kanal
         */

        public bool IsNoValueUsed
        {
            
            get { return isNoValueUsed; }
        }

        /// <summary>
        /// Überprüft, ob der angegebene Element-Eintrag ein no value ist
        /// </summary>
        /// <param name="index">index</param>                
        /// <returns>true, wenn no value</returns>
        public virtual bool IsNoValue(int index)
        {
            // Missing or empty data counts as no value first. After that, a byte-wise comparison
            // decides, but only for elements whose length equals the pattern. Example: with
            // pattern {1,2}, element {1,2} gives true, {1,3} gives false, and {1,2,3} gives false
            // because the lengths differ.
            var isNoValue = false;
            
            if (this[index] == null || this[index].Length == 0)
            {
                isNoValue = true;
            }
            // wir haben nur eine fixe Länge beim Fill 
            // eine variable Länge hat eine eigene Behandlung z. B. StringValueStore
            else if (isNoValueUsed && (this[index].Length == noValueValue.Length))
            {
                isNoValue = true;

                // Fetched once into a local, because each indexer access on a stream store reads
                // the stream again.
                var value = this[index];
                for (var i = 0; i < noValueValue.Length; i++)
                {
                    // Returns false at the first differing byte. If the loop reaches the end,
                    // isNoValue stays true.
                    if (value[i] != noValueValue[i])
                        return false;
                }
            }
            return isNoValue;
        }

        /// <summary>
        /// Setz den Wert zum no value
        /// </summary>           
        public virtual void SetNoValue(int index)
        {
            // Writes null, which IsNoValue reports as no value. When no pattern is set, the
            // element is left unchanged.
            if (isNoValueUsed)
                this[index] = null;
        }

        /// <summary>
        /// The pattern also switches no-value handling on or off: a null or empty argument turns it
        /// off.
        /// </summary>
        public void SetNoValueValue(byte[] NoValueValue)
        {
            if (NoValueValue == null || NoValueValue.Length == 0)
            {
                isNoValueUsed = false;
                noValueValue = null;
            }
            else
            {
                // Cloned so that later changes to the caller's array do not change the pattern.
                noValueValue = (byte[])NoValueValue.Clone();
                isNoValueUsed = true;
            }
        }

        public byte[] GetNoValueValue()
        {
            // Returns the internal array itself, not a copy.
            if (isNoValueUsed)
                return noValueValue;
            return null;
        }

        /// <summary>
        /// Liefert das Bild am angegebenen Index, falls er Value Store Bilder unterstützt, ansonsten null.
        /// </summary>
        public virtual Image GetImage(int index)
        {
            // Base default for stores without images. The video and motion stores override it.
            return null;
        }

        #endregion

        /// <summary>
        /// Shared by Dispose and the finalizer. The disposed flag makes repeated calls, and a
        /// finalizer run after an explicit Dispose, skip Clear.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                Clear();
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Once Clear has run, no finalizer pass is needed for this object.
            GC.SuppressFinalize(this);
        }

    }

    #region ArrayBlockValueStore

    /// <summary>
    /// Implementiert einen Speicher aus einem festen Array
    /// </summary>
    public class ArrayBlockValueStore : BlockValueStore
    {
        /// <summary>
        /// Jagged array with one slot per element. Each slot is null until it is assigned.
        /// </summary>
        private byte[][] valueArray;
        #region IL

        public ArrayBlockValueStore(int count)
        {
            // Count is fixed here. All slots start as null, which IsNoValue reports as no value.
            valueArray = new byte[count][];
        }

        #region EXPLICIT METHODS

        public override IEnumerator GetEnumerator()
        {
            return valueArray.GetEnumerator();
        }

        #endregion

        #region PUBLIC PROPERTIES

        public override int Count
        {
            get { return valueArray.GetLength(0); }
        }

        #endregion

        #region PUBLIC INDEXERS
        public override byte[] this[int index]
        {
            get { return valueArray[index]; }
            // Stores the caller's array reference without copying it.
            set { this.valueArray[index] = value; }
        }
        #endregion

        #endregion //END IL
        #region IDispose Pattern

        /// <summary>
        /// Clears the String values and releases reserved memory
        /// </summary>
        public override void Clear()
        {
            // Replaces the array with an empty one rather than null, so Count returns 0 and any
            // index throws afterwards.
            valueArray = new byte[0][];
        }

        #endregion

        #region IBlockValueStore<byte[]> Members

        /// <summary>
        /// Indicates whether a writable and insertable copy of this value store can be created.
        /// </summary>
        public override bool CanCreateWritableInsertableCopy
        {
            get { return true; }
        }

        #endregion
    }

    #endregion //ENDOF ArrayBlockValueStore

    #region ListBlockValueStore

    /// <summary>
    /// Implements a writable and insertable storage based on List.
    /// </summary>
    public class ListBlockValueStore : BlockValueStore
    {
        private List<byte[]> valueList;

        #region IL

        public ListBlockValueStore()
        {
            valueList = new List<byte[]>();
        }


        /// <summary>
        /// base(source) copies the no-value pattern, and ToList then reads every source element.
        /// For stream stores that reads the whole data range.
        /// </summary>
        public ListBlockValueStore(BlockValueStore source)
            : base(source)
        {
            valueList = source.ToList();
        }
       

        #region PUBLIC METHODS

        #region ICollection<byte[]> Members

        public override void Add(byte[] item)
        {
            // Accepts null, which IsNoValue treats as no value.
            valueList.Add(item);
        }
        #endregion


        #endregion

        #region PUBLIC PROPERTIES

        public override int Count
        {
            get { return valueList.Count; }
        }

        #endregion

        #region EXPLICIT METHODS

        public override IEnumerator GetEnumerator()
        {
            return  valueList.GetEnumerator();
        }

        #endregion


        #region IList<Byte[]> Members

        public override void Insert(int index, byte[] item)
        {
            valueList.Insert(index, item);
        }


        #endregion

        #region ICollection<byte[]> Members

        public override void Clear()
        {
            // The null check covers Clear being reached from the finalizer when source.ToList
            // threw before valueList was assigned.
            if (valueList != null)
            {
                valueList.Clear();
            }
        }

        public override bool IsFixedSize
        {
            get { return false; }
        }
        public override void RemoveAt(int index)
        {
            valueList.RemoveAt(index);
        }
        #endregion

        #region PUBLIC INDEXERS
        public override byte[] this[int index]
        {
            get { return valueList[index]; }
            set { this.valueList[index] = value; }
        }

        #endregion

        #endregion //END IL
    }

    #endregion

    #region StreamBlockValueStore

    /// <summary>
    /// Reads fixed-size elements at a constant stride from a stream without keeping them in memory.
    /// </summary>
    public class StreamBlockValueStore : BlockValueStore
    {
        private Stream dataStream;
        private int elementSize;
        private long offsetFirstElement;
        /// <summary>
        /// Distance between the starts of two elements. It may be larger than elementSize, so
        /// elements can sit between other data.
        /// </summary>
        private long offsetDeltaNextElement;
        private int elementCount;

        #region IL

        /// <summary>
        /// elementSize is a ushort, so one element holds at most 65535 bytes.
        /// </summary>
        public StreamBlockValueStore(int elementCount, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement,
            Stream dataStream)
        {
            this.elementCount = elementCount;
            this.elementSize = elementSize;
            this.offsetFirstElement = offsetFirstElement;
            this.offsetDeltaNextElement = offsetDeltaNextElement;
            this.dataStream = dataStream;
        }

        #region EXPLICIT METHODS

        public override IEnumerator GetEnumerator()
        {
            // Each step goes through the indexer, so enumeration reads the stream lazily, one
            // element at a time.
            for (var i = 0; i < elementCount; i++)
            {
                yield return this[i];
            }
        }
        #endregion

        #region PUBLIC PROPERTIES

        public override int Count
        {
            get { return elementCount; }
        }
        public override bool IsFixedSize
        {
            get { return true; }
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        #endregion

        #region PUBLIC INDEXERS
        public override byte[] this[int index]
        {
            get
            {
                // Example: offsetFirstElement 64, offsetDeltaNextElement 16, elementSize 8 and
                // index 3 give offset 112, and the read covers bytes 112 to 119.
                var offset = offsetFirstElement + offsetDeltaNextElement * index;
                // Rejects indices outside 0 to elementCount-1 and elements that would run past the
                // end of the stream.
                if (index < 0 || index >= elementCount || (offset + elementSize) > dataStream.Length)
                {
                    throw new IndexOutOfRangeException();
                }

                var data = new byte[elementSize];
                dataStream.Seek(offset, SeekOrigin.Begin);
                dataStream.Read(data, 0, elementSize);

                return data;
            }
            // Writes are ignored, matching IsReadOnly returning true.
            set {}
        }
        #endregion

        #endregion //END IL

        #region IDispose Pattern

        /// <summary>
        /// Frees resources.
        /// </summary>
        public override void Clear()
        {
            // elementCount drops to 0, so afterwards the indexer throws for every index and
            // enumeration yields nothing.
            elementCount = 0;
            if (dataStream != null)
            {
                // The stream is passed as a MemoryMappedFileStream. A stream of another type
                // arrives as null through the as cast.
                FileReferenceHandler.Instance.CloseFileMapping(dataStream as MemoryMappedFileStream);
                dataStream = null;
            }
        }
        #endregion

        #region IBlockValueStore<byte[]> Members

        /// <summary>
        /// Indicates whether a writable and insertable copy of this value store can be created.
        /// </summary>
        public override bool CanCreateWritableInsertableCopy
        {
            get { return true; }
        }

        #endregion
    }

    #endregion
    #region StreamVariableSizedBlockValueStore


    /// <summary>
    /// One entry of the lookup table: a logical element index and the stream position from which
    /// that element is read.
    /// </summary>
    public struct KeyIndexPosition
    {
        public Int32 index;
        public Int64 position;

        public void Set(Int32 index, Int64 position)
        {
            this.index = index;
            this.position = position;
        }
    }

    /// <summary>
    /// Reads variable-length records laid out as an optional 8-byte time stamp, then a 4-byte
    /// length, then the data. The records come from a memory-mapped stream and are exposed
    /// read-only.
    /// </summary>
    public class StreamVariableSizedBlockValueStore : BlockValueStore
    {
        protected MemoryMappedFileStream dataStream;
        protected Int64 offsetFirstElement;
        /// <summary>
        /// Scan limit. Records whose data would end past this position are not counted.
        /// </summary>
        protected Int64 offsetEof;
        /// <summary>
        /// 8 when each record starts with a 64-bit time stamp, otherwise 0. The 32-bit length sits
        /// at this offset and the data follows it.
        /// </summary>
        protected Int32 offsetDataInElement;
        /// <summary>
        /// Number of logical elements after sampling, not the number of records in the stream.
        /// </summary>
        protected Int32 elementCount;
        protected bool hasTime;
        /// <summary>
        /// Only every sampleStep-th record is exposed as an element.
        /// </summary>
        protected Int32 sampleStep = 1;

        
        /// <summary>
        /// Kept sorted by index. GetPreviousKeyElement uses these entries as starting points for
        /// forward walks.
        /// </summary>
        protected List<KeyIndexPosition> keyIndexPositions = new List<KeyIndexPosition>();
        /// <summary>
        /// Cache of the last located element. It lets a repeated access, or an access to the next
        /// index, skip the table search.
        /// </summary>
        protected KeyIndexPosition actualPosition;

        #region IL

        public StreamVariableSizedBlockValueStore(Int64 offsetFirstElement, Int64 offsetEof, bool hasTime, Int32 sampleStep,
            MemoryMappedFileStream dataStream)
        {
            this.offsetFirstElement = offsetFirstElement;
            this.offsetEof = offsetEof;
            this.hasTime = hasTime;
            this.offsetDataInElement = hasTime ? 8: 0;
            this.dataStream = dataStream;

            this.sampleStep = sampleStep;
            // Values of zero or below fall back to 1, because the modulo tests during scanning
            // need a positive divisor.
            if (sampleStep <= 0)
            {
                this.sampleStep = 1;
            }

            // Virtual call from the constructor. A derived override runs before the derived
            // constructor body, but after the derived field initializers.
            this.InitFromStream();
            // Starts the cache at the first key entry, which InitFromStream records for element 0.
            // If nothing was found, it starts at offsetFirstElement.
            this.actualPosition.Set(0, this.keyIndexPositions.Count > 0 ? this.keyIndexPositions[0].position : this.offsetFirstElement);
        }

        /// <summary>
        /// Walks every record from offsetFirstElement to offsetEof, counting the sampled elements
        /// and recording key positions.
        /// </summary>
        protected virtual void InitFromStream()
        {
            this.elementCount = 0;
            this.keyIndexPositions.Clear();

            // Caps the table size. When the cap is exceeded, the table is thinned and the
            // recording interval doubles, so memory stays bounded for any file size.
            int maxKeyIndexPositionCount = 1000;
            int indexInterval = 1;

            Int64 eof = offsetEof;
            int scannedElementCount = 0;
            // Without a stream the store stays empty.
            if (dataStream == null)
            {
                return;
            }

            Int64 actualPosition = dataStream.Seek(this.offsetFirstElement, System.IO.SeekOrigin.Begin);

            // Continues while a full header fits before eof. Example with time stamps: a record at
            // 100 needs 100+4+8 < eof.
            while (actualPosition + 4 + offsetDataInElement < eof)
            {
                Int32 elementLength = dataStream.ReadInt32(actualPosition + offsetDataInElement);
                // A negative length stops the scan. Elements counted so far remain.
                if (elementLength < 0)
                {
                    return; // Fehler (beruht meist auf einem mit Nullen aufgefuellten Dateiende
                }

                // Only records whose data ends at or before eof are counted. A truncated record is
                // still stepped over below.
                if (actualPosition + offsetDataInElement + 4 + elementLength <= eof)
                {
                    scannedElementCount++;
                    // Example with sampleStep 3: the 3rd, 6th and 9th records become elements 0, 1
                    // and 2.
                    if (scannedElementCount % sampleStep == 0)
                    {
                        this.elementCount++;

                        // With interval 1 every element is recorded. After each thinning, only
                        // elements where elementCount is a multiple of the doubled interval are
                        // added.
                        if ((elementCount % (Int64)indexInterval) == 0)
                        {
                            KeyIndexPosition keyIndexPosition = new KeyIndexPosition();
                            // Records the header position of the element just counted, under its
                            // zero-based index.
                            keyIndexPosition.Set(this.elementCount - 1, actualPosition);
                            this.keyIndexPositions.Add(keyIndexPosition);

                            if (this.keyIndexPositions.Count > maxKeyIndexPositionCount)
                            {
                                // RemoveAt(i) shifts the later entries left, and i-- followed by
                                // i+=2 moves i on by one. The loop therefore drops every second
                                // entry and keeps the original positions 0, 2, 4 and so on: 1001
                                // entries shrink to 501.
                                for (int i = 1; i < this.keyIndexPositions.Count; i--, i+=2)
                                {
                                    this.keyIndexPositions.RemoveAt(i);
                                }
                                indexInterval *= 2;
                            }
                        }
                    }
                    
                }
                // Advances past the time stamp, the length field and the data, whether or not the
                // record was counted.
                actualPosition += offsetDataInElement + 4 + elementLength;
            }
        }

        public override IEnumerator GetEnumerator()
        {
            for (var i = 0; i < elementCount; i++)
            {
                yield return this[i];
            }
        }

        #region PUBLIC PROPERTIES
     
        public override int Count
        {
            get { return elementCount; }
        }

        public override bool IsFixedSize
        {
            get { return true; }
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        #endregion


        #region PUBLIC INDEXERS
        /// <summary>
        /// Returns a new buffer holding the record's data, without the time stamp and length field.
        /// </summary>
        public override byte[] this[int index]
        {
            get
            {
                Int64 positionOfSizeHeader;
                Int32 elementSize;
                // Finds the element's header position and data length, and updates the position
                // cache.
                GetOffsetAndSize(index, out positionOfSizeHeader, out elementSize);

                // Example with time stamps: a header at 100 puts the time at 100, the length at
                // 108 and the data at 112.
                var offset = positionOfSizeHeader + offsetDataInElement + 4;

                var data = new byte[elementSize];
                // A zero-length record yields an empty array, which IsNoValue reports as no value.
                if (elementSize > 0)
                {
                    dataStream.Seek(offset, SeekOrigin.Begin);
                    dataStream.Read(data, 0, elementSize);
                }

                return data;
            }
            set { }
        }


        #endregion

        #region PUBLIC METHODS

        public Int64 GetTime(Int32 index)
        {
            // Without time stamps, the index itself is returned as the time value.
            Int64 timeStamp = index;
            if (this.HasTime)
            {
                Int64 positionOfSizeHeader;
                Int32 elementSize;
                GetOffsetAndSize(index, out positionOfSizeHeader, out elementSize);
                // The time stamp is the 8 bytes at the header position, ahead of the length field.
                timeStamp = dataStream.ReadInt64(positionOfSizeHeader);
            }
            return timeStamp;
        }
        #endregion


        /// <summary>
        /// Tries, in order: the cached element, a one-record walk from the cache when the next
        /// index is asked for, and otherwise a bisection of the key table followed by a forward
        /// walk.
        /// </summary>
        protected virtual void GetOffsetAndSize(Int32 index, out Int64 offset, out Int32 elementSize)
        {
            if (index < 0 || index >= elementCount)
            {
                throw new IndexOutOfRangeException();
            }

            Int64 actualPosition = -1;
            if (index == this.actualPosition.index)
            {
                actualPosition = this.actualPosition.position;
            }
            else
            {
                KeyIndexPosition startpoint;
                // Sequential access starts from the cached position, so each step walks a single
                // record.
                if (index == (this.actualPosition.index + 1))
                {
                    startpoint = this.actualPosition;
                }
                else
                {
                    startpoint = GetPreviousKeyElement(index);
                }

                if (startpoint.index == index)
                {
                    actualPosition = startpoint.position;
                }
                else
                {
                    actualPosition = SearchForward(index, startpoint.index, startpoint.position);
                }
            }
            // SearchForward returns -1 when its walk met a negative length before reaching the
            // target.
            if(actualPosition < 0)
            {
                throw new IndexOutOfRangeException();
            }
            // The cache is updated here, so the next call can continue from this element.
            this.actualPosition.Set(index, actualPosition);

            elementSize = dataStream.ReadInt32(actualPosition + this.offsetDataInElement);
            offset = actualPosition;
        }


        /// <summary>
        /// Walks records from a known element and counts every sampleStep-th record as one more
        /// element. Returns the header position of the target, or -1 if the target is not reached.
        /// </summary>
        protected virtual Int64 SearchForward(Int32 targetIndex, Int32 indexStartElement, Int64 positionStartElement)
        {
            var actualPosition = positionStartElement;
            var actualIndex = indexStartElement;
            var scannedElementCount = 0;
            
            Int64 result = -1;
            while (actualIndex < targetIndex)
            {
                var length = dataStream.ReadInt32(actualPosition + offsetDataInElement);
                if (length < 0)
                {
                    break; // Fehler 
                }
                // Example with sampleStep 2, start index 3 at position P, no time stamps and
                // lengths 10 and 6: after the first record the position is P+14 (scanned 1). After
                // the second it is P+24 (scanned 2), so the index becomes 4 and P+24 is returned.
                actualPosition += offsetDataInElement + 4 + length;

                scannedElementCount++;
                if (scannedElementCount % sampleStep == 0)
                {
                    actualIndex++;
                    result = actualPosition;
                }
            }
            return result;
        }

        /// <summary>
        /// Bisects the key table, which is sorted by index, to pick an entry at or below the target
        /// as the starting point for SearchForward.
        /// </summary>
        private KeyIndexPosition GetPreviousKeyElement(Int32 index)
        {
            if (index < 0 || index >= elementCount)
            {
                throw new IndexOutOfRangeException();
            }

            int iFrom = 0;
            int iTo = keyIndexPositions.Count - 1;

            // An empty table throws, since there is no starting point.
            if (iFrom < 0 || iTo < 0)
            {
                throw new IndexOutOfRangeException();
            }

            Int32 indexFrom = keyIndexPositions[iFrom].index;
            Int32 indexTo = keyIndexPositions[iTo].index;

            // An exact match at either end of the table is returned at once.
            if (indexFrom == index)
            {
                return keyIndexPositions[iFrom];
            }
            if (indexTo == index)
            {
                return keyIndexPositions[iTo];
            }

            // Each round halves the range between iFrom and iTo. An exact hit sets both to iMid,
            // which ends the loop.
            while(iTo - iFrom > 1)
            {
                var iMid = iFrom + (iTo - iFrom) / 2;

                var indexMid = keyIndexPositions[iMid].index;
                if (iMid == iFrom || iMid == iTo)
                {
                    break;
                }

                if (indexMid == index)
                {
                    iTo = iFrom = iMid;
                }
                else if (indexMid > index)
                {
                    iTo = iMid;
                }
                else
                {
                    iFrom = iMid;
                }
            }
            // After the loop, iTo holds any exact hit; otherwise iFrom is returned as the starting
            // point.
            if (keyIndexPositions[iTo].index == index)
            {
                return keyIndexPositions[iTo];
            }

            return keyIndexPositions[iFrom];
        }

        #endregion //END IL
        #region IDispose Pattern

        /// <summary>
        /// Free memory.
        /// </summary>
        public override void Clear()
        {
            // elementCount is reset, so GetOffsetAndSize rejects every index once the mapping is
            // closed.
            elementCount = 0;
            if (dataStream != null)
            {
                FileReferenceHandler.Instance.CloseFileMapping(dataStream);
                dataStream = null;
            }
        }
        #endregion

        #region IBlockValueStore<byte[]> Members

        public bool HasTime
        {
            get
            {
                return this.hasTime;
            }
        }

        /// <summary>
        /// Indicates whether a writable and insertable copy of this value store can be created.
        /// </summary>
        public override bool CanCreateWritableInsertableCopy
        {
            get { return true; }
        }

        #endregion
    }

    #endregion

    #region VideoBlockValueStore

    /// <summary>
    /// Implementiert ein Videospeicher
    /// </summary>
    public class VideoBlockValueStore : BlockValueStore
    {
        /// <summary>
        /// Stores the handler and stream, then loads frame 0 into the single-frame cache. Failures
        /// other than a thread abort are traced and replaced by an ApplicationException.
        /// </summary>
        public VideoBlockValueStore(int count, string filename, Stream videoStream, VideoHandler videoHandler)
        {
            try
            {
                this.filename = filename;
                this.maxFrameCount = count;
                this.videoHandler = videoHandler;
                this.videoStream = videoStream;

                Init();
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // The runtime raises a ThreadAbortException again at the end of this catch block,
                // so tracing it here does not stop the abort.
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Warning, "AVI_LIB", 
                    "VideoBlockValueStore::VideoBlockValueStore(): {0}", ex.Message);
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Warning, "AVI_LIB", 
                    "VideoBlockValueStore::VideoBlockValueStore(): {0} {1}", "Fehler beim Erzeugen des VideoBlockValueStore", filename, ex.Message);
                // Only the trace above records the cause. The thrown exception carries no inner
                // exception.
                throw new ApplicationException();
            }
        }
      
        private void Init()
        {
            // lastPos is still 0 here and is passed as the previous position. Afterwards, the
            // cache holds frame 0 at index 0.
            lastValue = this.videoHandler.GetByteArray(0, maxFrameCount, lastPos);
            lastPos = 0;
        }
        #region IValueStore<byte[]> Members

        #region EXPLICIT METHODS
        public override IEnumerator GetEnumerator()
        {
            for (var i = 0; i < maxFrameCount; i++)
            {
                yield return this[i];
            }
        }
        #endregion
        #region PUBLIC PROPERTIES

        #endregion

        #region PUBLIC INDEXERS
        public override byte[] this[int index]
        {
            get
            {
                // Goes through GetImage so that the single-frame cache is used.
                var image = GetImage(index);
                if (image == null)
                    return null;
                
                // Each access encodes the frame as JPEG again, so the bytes are a new encoding and
                // not stored frame data.
                var outstream = new MemoryStream();
                image.Save(outstream, ImageFormat.Jpeg);
                return outstream.ToArray(); 
            }
            set { }
        }
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Liefert ein Bild am angegebenen Index.
        /// </summary>
        public override Image GetImage(int index)
        {
            // A repeated request for the last index returns the cached image without calling the
            // handler.
            if (index == lastPos && index >= 0)
            {
                return lastValue;
            }

            Image image = null;
            try
            {
                // Passes the previously requested index along with the new one.
                image = this.videoHandler.GetByteArray(index, maxFrameCount, lastPos);
            }
            finally
            {
                // Runs in finally, so the cache moves even when the handler throws. A null result
                // keeps the previous image, which is then returned for this index.
                lastPos = index;
                if (image != null)
                {
                    lastValue = image;
                }
                else
                {
                    image = lastValue;
                }
            }
            return image;
        }

        #endregion

        #endregion

        #region Properties

        #region IValueStore<byte[]> Members

        public override int Count
        {
            get { return this.maxFrameCount; }
        }

        public override bool IsFixedSize
        {
            get { return true; }
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        public string Filename
        {
            get { return this.filename;}
        }

        #endregion
        #endregion
        #region IDispose Pattern

        /// <summary>
        /// Clears the Video and releases reserved memory
        /// </summary>
        public override void Clear()
        {
            // Count becomes 0 before the handler and the stream are released.
            maxFrameCount = 0;
            if (videoHandler != null)
            {

                videoHandler.Dispose();
                videoHandler = null;
            }
            if (videoStream != null)
            {
                // The as cast passes null for a stream that is not a MemoryMappedFileStream.
                FileReferenceHandler.Instance.CloseFileMapping(videoStream as MemoryMappedFileStream);
                videoStream = null;
            }
        }

     #endregion

        #region IBlockValueStore Members

        /// <summary>
        /// Frames are never reported as no value, even when the indexer returns null.
        /// </summary>
        public override bool IsNoValue(int index)
        {
            return false;
        }

        #endregion

        #region private fields

        #region PASSED TO CONSTRUCTOR
        private Stream videoStream;
        private VideoHandler videoHandler;
        private string filename;

        #endregion
        #region OTHERS
        /// <summary>
        /// Index of the cached image. It is 0 after Init.
        /// </summary>
        private int lastPos;
        private Image lastValue;
        private int maxFrameCount;
        #endregion

        #endregion
    }
    #endregion //ENDOF VideoBlockValueStore

    #region MotionBlockValueStore

    /// <summary>
    /// Reads a stream of blocks, each holding a frame count followed by length-prefixed frames. It
    /// uses the base lookup with no time stamps and sampleStep 1.
    /// </summary>
    public class MotionBlockValueStore : StreamVariableSizedBlockValueStore
    {
        public MotionHandler MotionHandler
        {
            get { return motionHandler; }
        }

        private MotionHandler motionHandler;
        private readonly string filename;
        private int lastPos;
        private Image lastValue;

        /// <summary>
        /// Maps the position just after a block's length field to that block's frame count.
        /// SearchForward uses it to detect where a new block begins.
        /// </summary>
        readonly Dictionary<long, int> gopSizePositions = new Dictionary<long, int>();

        /// <summary>
        /// base(...) runs this class's InitFromStream before the body below. gopSizePositions
        /// already exists at that point, because field initializers run before the base
        /// constructor.
        /// </summary>
        public MotionBlockValueStore(string filename, MemoryMappedFileStream videoStream, MotionHandler motionHandler, 
            Int64 offsetFirstElement, Int64 offsetEof)
            : base(offsetFirstElement, offsetEof, false, 1, videoStream)
        {
            try
            {
                this.filename = filename;
                this.motionHandler = motionHandler;

                if (this.keyIndexPositions.Count > 0)
                {
                    // Moves the start to the first key entry. For a block with frames, that entry
                    // lies past the block's frame count.
                    this.offsetFirstElement = keyIndexPositions[0].position;
                }
                this.actualPosition.Set(0, this.offsetFirstElement);

                this.lastValue = null;
                // -1 means nothing is cached, since GetImage only uses the cache for indices of 0
                // or above.
                this.lastPos = -1;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Warning, "VIDEO", 
                    "MotionBlockValueStore::MotionBlockValueStore(): {0}", ex.Message);
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Warning, "VIDEO", 
                    "MotionBlockValueStore::MotionBlockValueStore(): {0} {1}", "Fehler beim Erzeugen des MotionBlockValueStore", filename, ex.Message);
                throw new ApplicationException();
            }
        }

        protected override void InitFromStream()
        {
            this.elementCount = 0;
            this.keyIndexPositions.Clear();


            // Scan the blocks that start at the beginning of the post file
            Int64 eof = offsetEof;
            if (dataStream == null)
            {
                return;
            }

            Int64 actualPosition = dataStream.Seek(this.offsetFirstElement, System.IO.SeekOrigin.Begin);

            // Block layout: a 4-byte length, then block data whose first 4 bytes are the frame
            // count.
            while (actualPosition + 4 < eof)
            {
                Int32 length = dataStream.ReadInt32(actualPosition);
                if (length < 0)
                {
                    return; // Fehler (beruht meist auf einem mit Nullen aufgefuellten Dateiende
                }
                actualPosition += 4; // length field
                // check that the block is not corrupted and exceeds the bounds
                if (length >= 4 && actualPosition + length <= eof)
                { 
                    // Reached only for blocks of at least 4 bytes that end by eof; shorter or
                    // overrunning blocks are stepped over. The whole block is read even though
                    // only its first four bytes are used.
                    var block = new byte[length];
                    dataStream.Seek(actualPosition, SeekOrigin.Begin);
                    dataStream.Read(block, 0, length);

                    var gopBytes = new byte[4];
                    System.Array.Copy(block, 0, gopBytes, 0, 4);
                    // BitConverter uses the machine's byte order.
                    var gopSize = BitConverter.ToInt32(gopBytes, 0);
                    gopSizePositions.Add(actualPosition, gopSize);

                    var keyIndexPosition = new KeyIndexPosition();
                    // Example: a length field at 196, data at 200 and frame count 12 give the
                    // entry (index 0, position 204), the first frame's length field, and
                    // elementCount grows by 12. A frame count of 0 keeps the position at 200.
                    keyIndexPosition.Set(elementCount, (gopSize != 0) ? actualPosition + 4 : actualPosition);
                    keyIndexPositions.Add(keyIndexPosition);

                    if(length == 4 && gopSize == 0)
                    {
                        // A 4-byte block with count 0 still counts as one element.
                        gopSize = 1; //1 Bild trotz Size 4
                    }

                    this.elementCount += gopSize;
                }
                // Skips the whole block. The frames inside are reached later by SearchForward and
                // the indexer, starting from key positions.
                actualPosition += length;
            }
        }

        /// <summary>
        /// Walks frames from a key position towards the target and steps over the headers of
        /// following blocks.
        /// </summary>
        protected override Int64 SearchForward(Int32 targetIndex, Int32 indexStartElement, Int64 positionStartElement)
        {
            var actualPosition = positionStartElement;
            var actualIndex = indexStartElement;
            var scannedElementCount = 0;

            Int64 result = -1;

            // decode the skipped frames unless the search is continuous
            // search is continuous if the new target index is a successor of the actual searchindex
            var doFrameGeneration = targetIndex != (this.actualPosition.index + 1);

            while (actualIndex < targetIndex)
            {
                // Each frame is a 4-byte length followed by its data.
                var length = dataStream.ReadInt32(actualPosition);
                if (length < 0)
                {
                    break; // Fehler 
                }
                actualPosition += 4; // length field

                // For a non-sequential jump, every frame between the starting point and the target
                // is handed to the handler with false. The handler thus sees all frames from the
                // key entry onward.
                if (doFrameGeneration && length > 0)
                {
                    var block = new byte[length];
                    dataStream.Seek(actualPosition, SeekOrigin.Begin);
                    dataStream.Read(block, 0, length);
                    motionHandler.GetImage(block, false);
                }

                actualPosition += length; // Block-Inhalt überspringen

                int gopSize;
                // If the next block's data starts 4 bytes ahead, the walk has reached a block
                // boundary.
                Int64 checkKeyFrame = actualPosition + 4;
                if (!this.gopSizePositions.TryGetValue(checkKeyFrame, out gopSize))
                {
                    //this point in the stream is not a key frame. 
                } 
                else if (gopSize != 0)
                {
                    // Skips the next block's length field and frame count, so the position lands
                    // on that block's first frame. Example: a frame ends at 300 and 304 holds
                    // count 8, so the position becomes 308.
                    actualPosition += 8; 
                }

                scannedElementCount++;
                if (scannedElementCount % sampleStep == 0)
                {
                    actualIndex++;
                    result = actualPosition;
                }
            }
            return result;
        }

        #region IValueStore<byte[]> Members

        /// <summary>
        /// Liefert ein Bild am angegebenen Index.
        /// </summary>
        public override Image GetImage(int index)
        {
            if (index == lastPos && index >= 0)
            {
                return lastValue;
            }

            Image image = null;
            try
            {
                // this[index] is the inherited indexer and returns the frame bytes. The handler
                // decodes them with true.
                image = motionHandler.GetImage(this[index], true);
            }
            finally
            {
                // Runs even if decoding throws, so a failed index is cached as null and returned
                // as null when asked for again.
                this.lastPos = index;
                this.lastValue = image;
            }
            return image;
        }
        
        public bool IsKeyFrame(int index)
        {
            // Find returns the default value (index 0, position 0) when no entry matches, and that
            // value is read as not a key frame.
            var position = keyIndexPositions.Find(
                pos => (pos.index == index));
            
            if(position.index == 0 && position.position == 0)
            {
               return false; 
            }
            return true;
            
        }

        public override void Clear()
        {
            // The handler is released before base Clear closes the file mapping.
            if (motionHandler != null)
            {
                motionHandler.Dispose();
                motionHandler = null;
            }
            base.Clear();
        }

        public string Filename
        {
            get { return filename; }
        }
        #endregion
    }

    #endregion //ENDOF MotionBlockValueStore
}
