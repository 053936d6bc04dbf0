/*
 * Non-generic IList over the inherited child list. Two kinds of entry point coexist: Add,
 * AddRange, Insert(ImportedParamObject) and Remove(IParamObject) change childList directly and set
 * no Parent, while Insert(object), Remove(object) and RemoveAt go through InsertChildAt and
 * RemoveChild, which also keep Parent up to date. Reads through the indexer cast each element to
 * ImportedParamObject.
 */
#region

using System;
using System.Collections;
using CALVETIX.Shared.Model;

#endregion

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// see: Technical Design Specification - Chapter 5.8. Basic class: IParamObjectListTYPE
    /// </summary>
    public class ImportedParamObjectList : ImportedParamObject, IParamObjectList
    {
        /// <summary>
        /// The -1 id separates list objects from the default 0 in what WriteObject emits.
        /// </summary>
        public ImportedParamObjectList()
        {
            id = -1;
        }

        public ImportedParamObject this[int index]
        {
            get { return (ImportedParamObject)childList[index]; }
            set { childList[index] = value; }
        }

        #region IList Members

        /// <summary>
        /// Refuses to add the list to itself and returns -1; otherwise it returns the new position
        /// given by ArrayList.Add.
        /// </summary>
        public int Add(IParamObject value)
        {
            if (this == value)
            {
                return -1;
            }
            return childList.Add(value);
        }

        /// <summary>
        /// The source's elements are copied through its ICollection.CopyTo, which for this class
        /// copies its child list; no self-add check or Parent update is made.
        /// </summary>
        public void AddRange(IParamObjectList poList)
        {
            childList.AddRange((ICollection)poList);
        }

        public void Insert(int index, ImportedParamObject value)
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
            childList.Remove(value);
        }

        public void CopyTo(ImportedParamObject[] array, int index)
        {
            // array must be one-dimensional
            childList.CopyTo(array, index);
        }

        public void Clear()
        {
            childList.Clear();
        }

        /// <summary>
        /// Adds each item through Add(IParamObject), so the self-add check applies to every
        /// element; each element of the source must be an ImportedParamObject.
        /// </summary>
        public void AddList(ImportedParamObjectList list)
        {
            foreach (ImportedParamObject item in list)
            {
                Add(item);
            }
        }
        #endregion

        #region ICollection Members

        public bool IsSynchronized
        {
            get { return childList.IsSynchronized; }
        }

        public int Count
        {
            get { return childList.Count; }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            // array must be one-dimensional.
            childList.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get { return childList.SyncRoot; }
        }

        #endregion

        #region IList Members

        /// <summary>
        /// Objects that are not IParamObject are not stored, and the call returns -1.
        /// </summary>
        public int Add(object value)
        {
            if (value is IParamObject)
            {
                childList.Add(value);
                return GetChildIndex((IParamObject)value);
            }
            return -1;
        }

        public bool Contains(object value)
        {
            return ((value is IParamObject)) && Contains((IParamObject)value);
        }

        public int IndexOf(object value)
        {
            if (value is IParamObject)
            {
                return GetChildIndex((IParamObject)value);
            }
            return -1;
        }

        public void Insert(int index, object value)
        {
            if (value is IParamObject)
            {
                InsertChildAt(index, value);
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
            {
                RemoveChild(value);
            }
        }

        /// <summary>
        /// Reading through the typed indexer requires an ImportedParamObject. Removal then goes by
        /// value through RemoveChild, so if the same object also sits at an earlier index, that
        /// earlier entry is removed instead.
        /// </summary>
        public void RemoveAt(int index)
        {
            var o = this[index];
            RemoveChild(o);
        }

        /// <summary>
        /// The setter ignores values that are not ImportedParamObject and does not throw.
        /// </summary>
        object IList.this[int index]
        {
            get { return this[index]; }
            set
            {
                if (value is ImportedParamObject)
                {
                    this[index] = (ImportedParamObject)value;
                }
            }
        }

        #endregion
    }
}
