using System.Collections.Generic;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Definition einer Liste von Property-Objekten (Key-Value-Pairs).
    /// </summary>
    public class PropertyList : List<UserParameter>
    {
        /// <summary>
        /// Fügt ein Element mit Key und Value an die Liste an.
        /// </summary>
        public void Add(string key, string value)
        {
            // Appends without a duplicate check; with repeated keys every lookup sees only the
            // first entry.
            var pair = new UserParameter(key, value);
            Add(pair);
        }

        /// <summary>
        /// Wenn der Key noch nicht in der Liste vorhanden ist,
        /// wird zusätzlich der neue Key/Value-Pair hinzugefügt.
        /// Wenn der Key bereits vorhanden ist, wird der Pair mit dem Key in der Liste überschrieben.
        /// </summary>
        public void AddOrSet(string key, string value)
        {
            // Existing keys keep their list position; only new keys are appended at the end.
            if (!ContainsKey(key))
            {
                var pair = new UserParameter(key, value);
                Add(pair);
                return;
            }

            this[key] = value;
        }

        /// <summary>
        /// Returns whether a key is present in the UserParameterList
        /// </summary>
        /// <param name="key">key-value</param>
        /// <returns>whether the value is contained within the list</returns>
        public bool ContainsKey(string key)
        {
            for (var i = 0; i < Count; i++)
            {
                var pair = this[i];

                if (pair.Key == key)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes the element with a certain key
        /// </summary>
        /// <param name="key">key-value</param>
        /// <returns>whether the key could be removed</returns>
        public bool Remove(string key)
        {
            for (var i = 0; i < Count; i++)
            {
                var pair = this[i];

                // Only the first entry with this key is removed; any later duplicates remain.
                if (pair.Key != key) continue;

                RemoveAt(i);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Holt den zum Key gehörigen Wert aus der Liste.
        /// </summary>
        /// <param name="key">key-value</param>
        /// <param name="value">the return-value</param>
        /// <returns>whether the value could be successfully been returned</returns>
        public bool TryGetValue(string key, out string value)
        {
            for (var i = 0; i < Count; i++)
            {
                var pair = this[i];

                if (pair.Key != key)
                {
                    continue;
                }

                value = pair.Value;
                return true;
            }

            // A miss yields null, which cannot be told apart from a stored null value except by
            // the return flag.
            value = null;
            return false;
        }

        /// <summary>
        /// Returns the value of the element with the indicated key
        /// </summary>
        public string this[string key]
        {
            get
            {
                string value;
                if (TryGetValue(key, out value))
                {
                    return value;
                }

                // A missing key throws instead of returning null.
                throw new KeyNotFoundException();
            }

            set
            {
                for (var i = 0; i < Count; i++)
                {
                    var pair = this[i];

                    if (pair.Key != key)
                    {
                        continue;
                    }

                    // A new UserParameter replaces the old one, so a ReadOnly flag set on the old
                    // object is lost.
                    var newPair = new UserParameter(key, value);
                    this[i] = newPair;
                    return;
                }

                // Setting an absent key throws; use AddOrSet to insert.
                throw new KeyNotFoundException();
            }
        }
    }
}
