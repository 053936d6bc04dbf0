/*
 * Holds imported parameter objects in a private list and exposes them through the collection
 * interface. Add, Contains, Remove and Count act directly on the list. Delete also clears the
 * object's Parent before removing it. Clear sends every element through the virtual Delete, so an
 * override of Delete runs for each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Generische Klasse für <see cref="IGenericParamObjectCollection{T}"/>.
    /// </summary>
    /// <typeparam name="T">Objekttyp der Collection (Interface)</typeparam>
    public class GenericImportedParamObjectCollection<T> : IGenericParamObjectCollection<T>
        where T : IParamObject
    {
        private readonly List<T> _list = new List<T>();

       
        /// <inheritdoc />
        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        void ICollection<T>.Add(T parameter)
        {
            _list.Add(parameter);
        }

        void ICollection<T>.Clear()
        {
            // Iterates over a snapshot copy because Delete removes from _list, and changing a
            // List<T> while enumerating it throws.
            foreach (T t in _list.ToList())
            {
                Delete(t);
            }
        }

        bool ICollection<T>.Contains(T item)
        {
            return _list.Contains(item);
        }

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            // Trace.Assert only reports through the trace listeners; the copy itself is done by
            // List<T>, which throws on its own if the target range is too short.
            Trace.Assert(_list.Count <= array.Length + arrayIndex, "Array zu klein");
            ((ICollection<T>)_list).CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Getter-only with no initializer, so it always reports false.
        /// </summary>
        bool ICollection<T>.IsReadOnly { get; }

        int ICollection<T>.Count => _list.Count();

        bool ICollection<T>.Remove(T item)
        {
            // Unlike Delete, this leaves the removed item's Parent untouched.
            return _list.Remove(item);
        }

        /// <inheritdoc />
        public virtual void Delete(T parameter)
        {
            parameter.Parent = null;
            ((ICollection<T>)_list).Remove(parameter);
        }

        /// <inheritdoc />
        public void Dispose()
        {
        }
    }
}
