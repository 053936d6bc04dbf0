namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Definition eines Property-Objekts (Key-Value-Pair).
    /// </summary>
    public class UserParameter
    {
        /// <summary>
        /// Key/Value-Pair
        /// </summary>
        public UserParameter(string key, string value)
        {
            // The key is fixed at construction and has no setter; only Value can change
            // afterwards.
            this.key = key;
            this.value = value;
        }

        /// <summary>
        /// Gets the key of the key value pair
        /// </summary>
        public string Key
        {
            get { return key; }
        }

        /// <summary>
        /// Gets/sets an user parameter value.
        /// </summary>
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        // Describes whether the value is readonly (suitable for functions, not for source objects)
        public bool ReadOnly { set; get; }

        #region Attributes
        private string key;
        private string value;
        #endregion 
    }
}
