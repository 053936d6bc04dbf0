/*
 * Turns the node's child list into an IList-style collection whose typed and untyped overloads
 * differ. The typed Add and Remove set and clear the child's Parent, while AddRange, Insert and
 * the untyped Add and Remove only change the list. A generic subclass adds typed access over the
 * same ArrayList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Dialog
{
	class DummyParamObjectList : DummyParamObject, IParamObjectList
	{
		public new DummyParamObject this[int index]
		{
			get
			{
				return (DummyParamObject)childList[index];
			}
			set
			{
				childList[index] = value;
			}
		}

		/// <summary>
		/// Adding the list to itself returns -1. Otherwise this list becomes the value's Parent and
		/// the new position is returned.
		/// </summary>
		public int Add(IParamObject value)
		{
			if (this == value)
				return -1;
			value.Parent = this;
			return childList.Add(value);
		}

		public void AddRange(IParamObjectList poList)
		{
			childList.AddRange(poList);
		}

		public void Insert(int index, DummyParamObject value)
		{
			childList.Insert(index, value);
		}

		public int IndexOf(IParamObject value)
		{
			return childList.IndexOf(value);
		}

		public bool Contains(IParamObject value)
		{
			return childList.Contains(value);
		}

		public void Remove(IParamObject value)
		{
			value.Parent = null;
			childList.Remove(value);
		}

		public void CopyTo(DummyParamObject[] array, int index)
		{
			childList.CopyTo(array, index);
		}

		/// <summary>
		/// Empties nested lists first, then detaches each child, so a whole subtree is released in
		/// one call.
		/// </summary>
		public void Clear()
		{
			foreach (object child in childList)
			{
				IParamObjectList childAsPOList = child as IParamObjectList;
				if (childAsPOList != null)
					childAsPOList.Clear();
				((IParamObject)child).Parent = null;
			}
			childList.Clear();
		}

		public void AddList(DummyParamObjectList list)
		{
			foreach (DummyParamObject o in list)
			{
				Add(o);
			}
		}

		public bool IsSynchronized
		{
			get { return childList.IsSynchronized; }
		}

		public new int Count
		{
			get { return childList.Count; }
		}

		void ICollection.CopyTo(Array array, int index)
		{
			childList.CopyTo(array, index);
		}

		public Object SyncRoot
		{
			get { return childList.SyncRoot; }
		}

		/// <summary>
		/// Adds without setting Parent and returns the first index of the value, which is an
		/// earlier position if the object was already present. A value that is not a param object
		/// returns -1.
		/// </summary>
		public new int Add(object value)
		{
			if (value is IParamObject)
			{
				childList.Add(value);
				return this.GetChildIndex((IParamObject)value);
			}
			else
				return -1;
		}

		public bool Contains(object value)
		{
			return ((value is IParamObject) && (this.Contains((IParamObject)value)));
		}

		public int IndexOf(object value)
		{
			if (value is IParamObject)
				return this.GetChildIndex((IParamObject)value);
			else
				return -1;
		}

		/// <summary>
		/// A negative index appends, and values that are not IParamObject are ignored.
		/// </summary>
		public void Insert(int index, object value)
		{
			if (value is IParamObject)
			{
				if (index < 0)
					childList.Add(value);
				else
					childList.Insert(index, value);
			}
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public void Remove(object value)
		{
			if (value is IParamObject)
				childList.Remove(value);
		}

		/// <summary>
		/// Reads through the typed indexer, so an entry that is not a DummyParamObject throws
		/// InvalidCastException. It then removes by value, which takes the first equal entry.
		/// </summary>
		public void RemoveAt(int index)
		{
			IParamObject obj = this[index];
			childList.Remove(obj);
		}

		Object IList.this[int index]
		{
			get { return this[index]; }
			// Values that are not DummyParamObject are dropped without error.
			set
			{
				if (value is DummyParamObject)
					this[index] = (DummyParamObject)value;
			}
		}
	}

	class DummyParamObjectCollection<_Type> :
	DummyParamObjectList, IGenericParamObjectCollection<_Type> where _Type : IParamObject
	{
		public void Add(_Type item)
		{
			base.Add(item);
		}
		public bool Contains(_Type item)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void CopyTo(_Type[] array, int arrayIndex)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		/// <summary>
		/// Goes through the typed base Remove, so the item's Parent is cleared. Returns false when
		/// the item is not present.
		/// </summary>
		public bool Remove(_Type item)
		{
			if (childList.Contains(item))
			{
				base.Remove(item);
				return true;
			}
			return false;
		}
		private _Type GetAt(int i)
		{
			return (_Type)childList[i];
		}

		/// <summary>
		/// Yields by position with a cast, so an element that is not _Type throws
		/// InvalidCastException during enumeration.
		/// </summary>
		public new IEnumerator<_Type> GetEnumerator()
		{
			for (int i = 0; i < childList.Count; i++)
				yield return GetAt(i);
		}
		public int IndexOf(_Type item)
		{
			return GetChildIndex(item);
		}

		public void Insert(int index, _Type item)
		{
			childList.Insert(index, item);
		}

		/// <summary>
		/// Removes by position directly and leaves the removed item's Parent unchanged.
		/// </summary>
		public void RemoveAt(int index)
		{
			childList.RemoveAt(index);
		}

		public _Type this[int index]
		{
			get { return (_Type)GetChildAt(index); }
			set { }
		}

		public virtual ISignalArray GetSignalList()
		{
			return null;
		}

		public ISignalArray GetActiveSignalList()
		{
			return null;
		}
	}
}
