using System;
using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Die Basis Liste für IPEmotion
    /// </summary>
    public class ParamObjectList : ParamObject, IParamObjectList
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ParamObjectList()
        {
            // Every new list starts with ID -1 instead of an ID taken from an IDServer.
            id = -1;
        }

        #region Account IList<ParamObject> interface

        /// <summary>
        /// Index-Properties für das IList Interface
        /// </summary>
        /// <param name="index">Listenindex</param>
        /// <returns>Knoten innerhalb der Liste</returns>
        public ParamObject this[int index]
        {
            get
            {
                // Throws for an index outside 0 to Count - 1. The stored element must be a
                // ParamObject, or the cast throws.
                return (ParamObject)childList[index];
            }
            set
            {
                // Writes straight into childList, without going through InsertChildAt or
                // RemoveChild.
                childList[index] = value;
            }
        }

        #region IList

        /// <summary>
        /// Realisiert die IList Funktionalität
        /// </summary>
        /// <param name="value">Knoten der es einzufügen gilt</param>
        /// <returns>Index an den der Knoten eingefügt wurde.</returns>
        public int Add(IParamObject value)
        {
            // A list is never added to itself; -1 reports the refusal.
            if (this == value)
                return -1;

            return childList.Add(value);
        }

        /// <summary>
        /// Adds a range of nodes
        /// </summary>
        /// <param name="poList">The range to be added</param>
        public void AddRange(IParamObjectList poList)
        {
            // poList must also be an ICollection, or the cast throws. Each element is appended as
            // it is.
            childList.AddRange((ICollection)poList);
        }

        /// <summary>
        /// Legt eine Knoten an einen festen Index in die Liste.
        /// </summary>
        /// <param name="index">Einfügeindex</param>
        /// <param name="value">Einzufügender Knoten</param>
        public void Insert(int index,
                                   ParamObject value)
        {
            // Goes straight to childList, unlike Insert(int, object), which goes through
            // InsertChildAt.
            childList.Insert(index,
                             value);
        }

        /// <summary>
        /// Ermittelt den Index des angegebenen Knotens
        /// </summary>
        /// <param name="value">Zu suchender Knoten</param>
        /// <returns>Index oder -1 wenn nicht gefunden</returns>
        public int IndexOf(IParamObject value)
        {
            // Searches childList directly, whereas IndexOf(object) asks GetChildIndex.
            return childList.IndexOf(value);
        }

        /// <summary>
        /// Prüft ob der angegeben Knoten Bestandteil dieser Liste ist.
        /// </summary>
        /// <param name="value">Der zu suchende Knoten</param>
        /// <returns>true: Knoten gefunden, false: Knoten nicht gefunden</returns>
        public bool Contains(IParamObject value)
        {
            return (childList.Contains(value));
        }

        /// <summary>
        /// Löscht den angegeben Knoten.
        /// </summary>
        /// <param name="value">Der Knoten der gelöscht werden soll.</param>
        /// <remarks>Das der Knoten ggf. allen Listen entfernt wird ist im aufrufen Code sicherzustellen.</remarks>
        public void Remove(IParamObject value)
        {
            childList.Remove(value);
        }

        #endregion IList

        #region ICollection

        /// <summary>
        /// Kopiert den gesamten Inhalt dieser Liste in eine andere.
        /// </summary>
        /// <param name="array">Ziel Array</param>
        /// <param name="index">Ab diesem Index im Ziel Array werden die Daten gespeichert.</param>
        public void CopyTo(ParamObject[] array,
                                   int index)
        {
            childList.CopyTo(array,
                             index);
        }

        /// <summary>
        /// Entfernt alle Einträge aus der Liste.
        /// </summary>
        /// <Remarks>Die betroffenen Knoten werden nicht aus anderen verlinkten Listen entfernt.</Remarks>
        public void Clear()
        {
            childList.Clear();
        }

        #endregion ICollection

        /// <summary>
        /// Add a list instance to this
        /// </summary>
        /// <param name="list">List whose nodes are added</param>
        public void AddList(ParamObjectList list)
        {
            // Each node goes through Add(IParamObject), so an element that is this list itself is
            // skipped.
            foreach (ParamObject po in list)
            {
                Add(po);
            }
        }
        #endregion Account IList<ParamObject> interface

        #region Account ICollection interface

        /// <summary>
        /// Gets a value indicating whether access to the <see cref="T:System.Collections.ICollection"></see> is synchronized (thread safe).
        /// </summary>
        /// <returns>true if access to the <see cref="T:System.Collections.ICollection"></see> is synchronized (thread safe); otherwise, false.</returns>
        public bool IsSynchronized
        {
            get
            {
                // Reports the state of the inner list. This wrapper adds no locking of its own.
                return childList.IsSynchronized;
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.ICollection"></see>.
        /// </summary>
        /// <returns>The number of elements contained in the <see cref="T:System.Collections.ICollection"></see>.</returns>
        public int Count
        {
            get
            {
                return childList.Count;
            }
        }

        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.ICollection"></see> to an <see cref="T:System.Array"></see>, starting at a particular <see cref="T:System.Array"></see> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array"></see> that is the destination of the elements copied from <see cref="T:System.Collections.ICollection"></see>. The <see cref="T:System.Array"></see> must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        /// <exception cref="T:System.ArgumentNullException">array or index is null.</exception>
        /// <exception cref="T:System.ArgumentException">index is less than zero.</exception>
        /// <exception cref="T:System.ArgumentException">array is multidimensional.-or-The number of elements in the source <see cref="T:System.Collections.ICollection"></see> is greater than the available space from index to the end of the destination array.</exception>
        /// <exception cref="T:System.InvalidCastException">The type of the source <see cref="T:System.Collections.ICollection"></see> cannot be cast automatically to the type of the destination array.</exception>
        void ICollection.CopyTo(Array array,
                                int index)
        {
            // Explicit, so callers see the typed CopyTo(ParamObject[], int). Both copy from
            // childList.
            childList.CopyTo(array,
                             index);
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the <see cref="T:System.Collections.ICollection"></see>.
        /// </summary>
        /// <returns>An object that can be used to synchronize access to the <see cref="T:System.Collections.ICollection"></see>.</returns>
        public object SyncRoot
        {
            get
            {
                return childList.SyncRoot;
            }
        }

        #endregion Account ICollection interface

        #region Account IList interface

        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.IList"></see>.
        /// </summary>
        /// <param name="value">The <see cref="T:System.Object"></see> to add to the <see cref="T:System.Collections.IList"></see>.</param>
        /// <returns>
        /// The position into which the new element was inserted.
        /// </returns>
        public int Add(
            object value)
        {
            // Values that are not IParamObject are not stored and yield -1. Unlike
            // Add(IParamObject), this overload has no check for this list itself.
            if (value is IParamObject)
            {
                childList.Add(value);
                // The index is looked up with GetChildIndex after adding, not taken from the add
                // itself.
                return GetChildIndex((IParamObject)value);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.IList"></see> contains a specific value.
        /// </summary>
        /// <param name="value">The <see cref="T:System.Object"></see> to locate in the <see cref="T:System.Collections.IList"></see>.</param>
        /// <returns>
        /// true if the <see cref="T:System.Object"></see> is found in the <see cref="T:System.Collections.IList"></see>; otherwise, false.
        /// </returns>
        public bool Contains(object value)
        {
            return (value is IParamObject && Contains((IParamObject)value));
        }

        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.IList"></see>.
        /// </summary>
        /// <param name="value">The <see cref="T:System.Object"></see> to locate in the <see cref="T:System.Collections.IList"></see>.</param>
        /// <returns>
        /// The index of value if found in the list; otherwise, -1.
        /// </returns>
        public int IndexOf(object value)
        {
            if (value is IParamObject)
            {
                // Uses GetChildIndex, while the typed IndexOf searches childList directly.
                return GetChildIndex((IParamObject)value);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.IList"></see> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which value should be inserted.</param>
        /// <param name="value">The <see cref="T:System.Object"></see> to insert into the <see cref="T:System.Collections.IList"></see>.</param>
        public void Insert(int index,
                           object value)
        {
            // Values that are not IParamObject are ignored without an exception.
            if (value is IParamObject)
            {
                InsertChildAt(index,
                              (IParamObject)value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.IList"></see> has a fixed size.
        /// </summary>
        /// <returns>true if the <see cref="T:System.Collections.IList"></see> has a fixed size; otherwise, false.</returns>
        public bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.IList"></see> is read-only.
        /// </summary>
        /// <returns>true if the <see cref="T:System.Collections.IList"></see> is read-only; otherwise, false.</returns>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.IList"></see>.
        /// </summary>
        /// <param name="value">The object to remove from the <see cref="T:System.Collections.IList"></see>.</param>
        public void Remove(object value)
        {
            // Values that are not IParamObject are ignored. Nodes go through RemoveChild, not
            // childList.Remove as in the typed overload.
            if (value is IParamObject)
            {
                RemoveChild((IParamObject)value);
            }
        }

        /// <summary>
        /// Removes the <see cref="T:System.Collections.IList"></see> item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">index is not a valid index in the <see cref="T:System.Collections.IList"></see>.</exception>
        public void RemoveAt(int index)
        {
            // Reading the element first means an invalid index throws before anything is removed.
            IParamObject child = this[index];

            RemoveChild(child);
        }

        #region IList Member

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                // A value that is not a ParamObject is dropped silently, and the slot keeps its
                // old element.
                if (value is ParamObject)
                {
                    this[index] = (ParamObject)value;
                }
            }
        }

        #endregion IList Member

        #endregion Account IList interface
    }
}
