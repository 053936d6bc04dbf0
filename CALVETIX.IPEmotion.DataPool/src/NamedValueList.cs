using System.Collections.Generic;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Generische Liste zur Verwaltung von KeyValuePairs (mit string-Key). Ähnlich einem
    /// generischen Dictionary, jedoch ohne Hashing.
    /// </summary>
    public class NamedValueList<T> : List<KeyValuePair<string, T>>
    {
        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public NamedValueList()
        {
        }
        #endregion

        #region Interface
        /// <summary>
        /// Fügt ein Element mit Key und Value an die Liste an.
        /// </summary>
        public void Add(string key, T value)
        {
            // Appends without a duplicate check, so the same key can appear more than once;
            // lookups then only ever see the first entry.
            var kvp = new KeyValuePair<string, T>(key, value);
            Add(kvp);
        }

        /// <summary>
        /// Wenn der Key noch nicht im Dictionary vorhanden ist,
        /// wird zusätzlich der neue Key/Value-Pair hinzugefügt.
        /// Wenn der Key bereits vorhanden ist, wird der Pair mit dem Key im Dictionary überschrieben.
        /// </summary>
        public void AddOrSet(string key, T value)
        {
            // Two linear passes when the key exists (check, then indexer set); cost grows with
            // list length since there is no hashing.
            if (!this.ContainsKey(key))
            {
                var kvp = new KeyValuePair<string, T>(key, value);
                Add(kvp);
                return;
            }

            // Replaces the first pair with this key in place, keeping its position in the list.
            this[key] = value;
        }

        /// <summary>
        /// Returns whether a key is present in the list
        /// </summary>
        /// <param name="key">key-value</param>
        /// <returns>whether the value is contained within the list</returns>
        public bool ContainsKey(string key)
        {
            for (var i = 0; i < Count; i++)
            {
                // Keys compare by string equality, which is ordinal and case-sensitive; a null key
                // matches only a null key.
                if (this[i].Key == key)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Entfernt das Element mit dem angegebenen Key aus der Liste.
        /// </summary>
        public bool Remove(string key)
        {
            for (var i = 0; i < Count; i++)
            {
                if (this[i].Key == key)
                {
                    // Only the first matching entry is removed; later duplicates of the same key
                    // stay in the list.
                    RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        public bool TryGetValue(string key, out T value)
        {
            for (var i = 0; i < Count; i++)
            {
                var pair = this[i];

                if (pair.Key != key)
                {
                    continue;
                }

                // Returns the first match; on a miss value is default(T), for example 0 for int or
                // null for reference types.
                value = this[i].Value;
                return true;
            }

            value = default(T);
            return false;
        }
        #endregion

        #region Indexers
        /// <summary>
        /// Holt/Setzt den zum Key passenden Value aus der Liste.
        /// </summary>
        public T this[string key]
        {
            get
            {
                T value;
                if (TryGetValue(key, out value))
                {
                    return value;
                }

                // Unlike TryGetValue, a missing key throws instead of returning a default.
                throw new KeyNotFoundException();
            }

            set
            {
                // KeyValuePair is immutable, so the entry is replaced by a new pair at the same
                // index rather than changed.
                for (var i = 0; i < Count; i++)
                {
                    if (this[i].Key != key)
                    {
                        continue;
                    }

                    var pair = new KeyValuePair<string, T>(key, value);
                    this[i] = pair;
                    return;
                }

                // Setting a key that is absent throws; use AddOrSet to insert.
                throw new KeyNotFoundException();
            }
        }
        #endregion
    }
}
