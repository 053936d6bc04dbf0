/*
 * Gives a typed view of the inherited untyped child list. Items of TType are stored in the same
 * ArrayList the base list uses and are cast back when read, so every stored element must really be
 * a TType or enumeration and indexing will throw InvalidCastException. Add, Insert and RemoveAt
 * work on that list directly and never go through AddChild, so items added here get no Parent
 * link.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;

#endregion

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// see: Technical Design Specification - Chapter 8.2. Class: SignalList
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
                     Justification = "This class is too complex in reality and probably needs to be refactored.")]
    public class GenericImportedParamObjectCollection<TType> : ImportedParamObjectList,
                                                               IGenericParamObjectCollection<TType>
        where TType : IParamObject
    {
        #region IGenericParamObjectCollection<TType> Members

        /// <summary>
        /// Appends without the self-add check of the base class's Add and without the Parent
        /// assignment of AddChild.
        /// </summary>
        public void Add(TType item)
        {
            childList.Add(item);
        }

        public bool Contains(TType item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CopyTo(TType[] array, int arrayIndex)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns true even when the item was not in the list, because ArrayList.Remove returns
        /// nothing and no presence check is made.
        /// </summary>
        public bool Remove(TType item)
        {
            childList.Remove(item);
            return true;
        }

        private TType GetAt(int i)
        {
            return (TType)childList[i];
        }

        /// <summary>
        /// The iterator is lazy and rereads childList.Count on each step, so changes made during
        /// iteration are seen rather than raising the exception ArrayList's own enumerator would.
        /// </summary>
        public IEnumerator<TType> GetEnumerator()
        {
            for (var i = 0; i < childList.Count; i++)
            {
                yield return GetAt(i);
            }
        }

        public int IndexOf(TType item)
        {
            return GetChildIndex(item);
        }

        public void Insert(int index, TType item)
        {
            childList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            childList.RemoveAt(index);
        }

        public TType this[int index]
        {
            get { return (TType)GetChildAt(index); }
            set { }
        }

        #endregion

        #region ISignalList Members

        public ISignalArray GetSignalList()
        {
            return null;
        }

        public ISignalArray GetActiveSignalList()
        {
            return null;
        }

        #endregion
    }
}
