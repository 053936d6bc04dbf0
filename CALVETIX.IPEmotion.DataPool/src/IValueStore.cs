/*
 * Declares a generic, list-like indexed store of T with a no-value marker. SetNoValueValue and
 * GetNoValueValue set and read the marker, SetNoValue marks one index, and IsNoValue tests one
 * index.
 */
using System;
using System.Collections;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// A value store able to handle special values
    /// </summary>
    public interface IValueStore<T> : IDisposable, IEnumerable
    {
        int Count
        {
            get;
        }


        T this[int index]
        {
            get;
            set;
        }


        bool IsFixedSize
        {
            get;
        }

        bool IsReadOnly
        {
            get;
        }

        void Clear();

        void RemoveAt(int index);

        void Add(T item);

        void Insert(int index, T item);

        bool IsNoValueUsed
        {
            get;
        }

        // Special values handling

        bool IsNoValue(int index);

        /// <summary>
        /// Marks one index as no value, in contrast to SetNoValueValue, which sets the marker
        /// itself.
        /// </summary>
        void SetNoValue(int index);

        void SetNoValueValue(T noValueValue);

        T GetNoValueValue();
    }
}
