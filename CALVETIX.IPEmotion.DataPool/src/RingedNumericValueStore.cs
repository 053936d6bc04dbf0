/*
 * Presents an inner numeric store as a rotated ring: logical index i refers to inner index i +
 * ringStartIndex, folded back once by Count. Element, binary and no-value members translate the
 * index and then forward to the inner store; settings, Count and Clear are forwarded unchanged.
 * Add and Insert throw, and the size stays that of the inner store. When a logical range crosses
 * the inner end, the nested enumerator chains two inner enumerators so that the caller sees one
 * sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace CALVETIX.IPEmotion.DataPool
{
	public class RingedNumericValueStore : INumericValueStore, IValueStore<double>, IDisposable, IEnumerable
	{
		public class RingedNumericValueStoreEnumerator : IEnumerator<double>, IDisposable, IEnumerator
		{
			private int startIndex;
			private int endIndex;
			private int increment;
			/// <summary>
			/// The active inner enumerator; secondEnumerator holds the run after the wrap, and it
			/// is null when one run covers the range.
			/// </summary>
			private IEnumerator<double> currentEnumerator;
			private IEnumerator<double> secondEnumerator;
			private RingedNumericValueStore store;
			public RingedNumericValueStoreEnumerator(RingedNumericValueStore store, int startIndex, int endIndex, int increment)
			{
				this.startIndex = startIndex;
				this.endIndex = endIndex;
				this.increment = increment;
				this.store = store;
				// Reset builds the inner enumerators here, so MoveNext can be called right after
				// construction.
				this.Reset();
			}
			public double Current
			{
				get
				{
					return this.currentEnumerator.Current;
				}
			}
			public void Dispose()
			{
			}
			object IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}
			public bool MoveNext()
			{
				if (!this.currentEnumerator.MoveNext())
				{
					// Switches to the second run only once and then clears it, so the next
					// exhaustion ends the enumeration.
					if (this.secondEnumerator != null)
					{
						this.currentEnumerator = this.secondEnumerator;
						this.secondEnumerator = null;
						return this.currentEnumerator.MoveNext();
					}
					return false;
				}
				else
				{
					return true;
				}
			}
			public void Reset()
			{
				int startIndex = this.store.GetInternalIndex(this.startIndex);
				int num = this.store.GetInternalIndex(this.endIndex);
				// When the logical start is beyond the logical end, the inner store gets a range
				// running from the translated start to one below it.
				if (this.startIndex > this.endIndex)
				{
					this.currentEnumerator = (this.store.internalStore.GetEnumerator(startIndex, startIndex - 1, this.increment) as IEnumerator<double>);
					this.secondEnumerator = null;
					return;
				}
				// If the translated start is not after the translated end, the range does not
				// cross the inner end, and a single run covers it.
				if (startIndex <= num)
				{
					this.currentEnumerator = (this.store.internalStore.GetEnumerator(startIndex, num, this.increment) as IEnumerator<double>);
					this.secondEnumerator = null;
					return;
				}
				// Otherwise the range wraps. The first run goes from the translated start to the
				// last inner index, and the second starts where the stride lands after the wrap.
				this.currentEnumerator = (this.store.internalStore.GetEnumerator(startIndex, this.store.Count - 1, this.increment) as IEnumerator<double>);
				// Example: Count 10, ringStartIndex 7, logical 0 to 9, increment 3. The translated
				// start is 7 and the translated end is 6, so the first run yields 7. Then ceil(3 /
				// 3) * 3 + 7 - 10 gives 0, and the second run yields 0, 3, 6, which are logical 3,
				// 6 and 9.
				int startIndex2 = (int)Math.Ceiling((this.store.Count - startIndex) / (double)this.increment) * this.increment + startIndex - this.store.Count;
				this.secondEnumerator = (this.store.internalStore.GetEnumerator(startIndex2, num, this.increment) as IEnumerator<double>);
			}
		}
		/// <summary>
		/// The first constructor stores the caller's object itself, so disposing this ring calls
		/// Clear on that caller's store.
		/// </summary>
		protected INumericValueStore internalStore;
		protected int ringStartIndex;
		private bool disposed;
		~RingedNumericValueStore()
		{
			this.Dispose(false);
		}
		public RingedNumericValueStore(INumericValueStore store, int ringStartIndex)
		{
			this.internalStore = store;
			this.ringStartIndex = ringStartIndex;
		}
		public RingedNumericValueStore(RingedNumericValueStore source)
		{
			// The copy gets the inner store's Clone rather than the same object, so disposing the
			// copy clears only that clone.
			this.internalStore = source.internalStore.Clone();
			this.ringStartIndex = source.ringStartIndex;
		}
		/// <summary>
		/// Folds back at most once, so the result is in range only while index + ringStartIndex is
		/// below 2 * Count. Example: Count 10, ringStartIndex 7, index 5 gives 12, then 2.
		/// </summary>
		protected int GetInternalIndex(int index)
		{
			index += this.ringStartIndex;
			if (index >= this.Count)
			{
				index -= this.Count;
			}
			return index;
		}
		public IEnumerator GetEnumerator()
		{
			// For an empty store the end is -1, below the start 0, so Reset takes its first
			// branch.
			return this.GetEnumerator(0, this.Count - 1, 1);
		}
		public IEnumerator GetEnumerator(int startIndex, int endIndex, int increment)
		{
			return new RingedNumericValueStore.RingedNumericValueStoreEnumerator(this, startIndex, endIndex, increment);
		}
		public int Count
		{
			get
			{
				return this.internalStore.Count;
			}
		}
		/// <summary>
		/// Reads and writes the inner store's counter, so the ring and its inner store share one
		/// count.
		/// </summary>
		public int ReferenceCounter
		{
			get
			{
				return this.internalStore.ReferenceCounter;
			}
			set
			{
				this.internalStore.ReferenceCounter = value;
			}
		}
		public void AbsoluteTimeCorrection(double correctionValue)
		{
			this.internalStore.AbsoluteTimeCorrection(correctionValue);
		}
		public bool IsFullFileMapped
		{
			get
			{
				return this.internalStore.IsFullFileMapped;
			}
		}
		public double this[int index]
		{
			get
			{
				// Both accessors translate the index; the setter writes through the
				// IValueStore<double> view of the inner store.
				index = this.GetInternalIndex(index);
				return this.internalStore[index];
			}
			set
			{
				index = this.GetInternalIndex(index);
				((IValueStore<double>)this.internalStore)[index] = value;
			}
		}
		public bool IsFixedSize
		{
			get
			{
				return true;
			}
		}
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		public bool IsImplicit
		{
			get
			{
				return false;
			}
		}
		public void Clear()
		{
			this.internalStore.Clear();
		}
		public void RemoveAt(int index)
		{
			index = this.GetInternalIndex(index);
			this.internalStore.RemoveAt(index);
		}
		/// <summary>
		/// Add and Insert both throw NotSupportedException, and IsFixedSize reports true.
		/// </summary>
		public void Add(double item)
		{
			throw new NotSupportedException();
		}
		public void Insert(int index, double item)
		{
			throw new NotSupportedException();
		}
		public byte[] GetBinaryElement(int index)
		{
			index = this.GetInternalIndex(index);
			return this.internalStore.GetBinaryElement(index);
		}
		public byte[] ConvertDoubleValueToBinaryElement(double value)
		{
			return this.internalStore.ConvertDoubleValueToBinaryElement(value);
		}
		public void SetBinaryElement(int index, byte[] binaryElement)
		{
			index = this.GetInternalIndex(index);
			this.internalStore.SetBinaryElement(index, binaryElement);
		}
		public long GetDiscreteValue(int index)
		{
			index = this.GetInternalIndex(index);
			return this.internalStore.GetDiscreteValue(index);
		}
		public void SetDiscreteValue(int index, long discreteValue)
		{
			index = this.GetInternalIndex(index);
			this.internalStore.SetDiscreteValue(index, discreteValue);
		}
		public bool IsNoValueUsed
		{
			get
			{
				return this.internalStore.IsNoValueUsed;
			}
		}
		public bool IsNoValue(int index)
		{
			index = this.GetInternalIndex(index);
			return this.internalStore.IsNoValue(index);
		}
		public void SetNoValue(int index)
		{
			index = this.GetInternalIndex(index);
			this.internalStore.SetNoValue(index);
		}
		public void SetBinaryNoValueValue(byte[] BinaryNoValueValue)
		{
			this.internalStore.SetBinaryNoValueValue(BinaryNoValueValue);
		}
		public byte[] GetBinaryNoValueValue()
		{
			return this.internalStore.GetBinaryNoValueValue();
		}
		public void SetNoValueValue(double NoValueValue)
		{
			this.internalStore.SetNoValueValue(NoValueValue);
		}
		public double GetNoValueValue()
		{
			return this.internalStore.GetNoValueValue();
		}
		/// <summary>
		/// A ring is not implicit, so both implicit values are NaN unless a subclass overrides
		/// them.
		/// </summary>
		public virtual double ImplicitStartValue
		{
			get
			{
				return double.NaN;
			}
		}
		public virtual double ImplicitDeltaValue
		{
			get
			{
				return double.NaN;
			}
		}
		public bool IsBinaryConsistent
		{
			get
			{
				return this.internalStore.IsBinaryConsistent;
			}
		}
		public bool IsThreadedAccessQualified
		{
			get
			{
				return this.internalStore.IsThreadedAccessQualified;
			}
		}
		public INumericValueStore Clone()
		{
			return new RingedNumericValueStore(this);
		}
		public int ElementSize
		{
			get
			{
				return this.internalStore.ElementSize;
			}
		}
		/// <summary>
		/// CanCreateWritableInsertableCopy is false and CreateWritableInsertableCopy returns null,
		/// unless a subclass overrides both.
		/// </summary>
		public virtual bool CanCreateWritableInsertableCopy
		{
			get
			{
				return false;
			}
		}
		public virtual INumericValueStore CreateWritableInsertableCopy()
		{
			return null;
		}
		/// <summary>
		/// The inner store is cleared only on the first explicit call. Later calls and the finalizer do
		/// nothing further.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (!this.disposed && disposing)
			{
				this.Clear();
			}
			this.disposed = true;
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
