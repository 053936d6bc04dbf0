namespace CALVETIX.IPEmotion.DataPool
{
    using System;

    /// <summary>
    /// Special event args for event which is throwed, if name change was handled.
    /// </summary>
    public class NameChangedEventArgs : EventArgs
    {
        #region members
        /// <summary>
        /// Copy of old name.
        /// </summary>
        readonly private string oldName;
        
        /// <summary>
        /// Copy of new name.
        /// </summary>
        readonly private string newName;
        #endregion

        #region properties
        /// <summary>
        /// Gets the old name.
        /// </summary>
        public string OldName
        {
            get { return this.oldName; }
        }
        
        /// <summary>
        /// Gets the new name.
        /// </summary>
        public string NewName
        {
            get { return this.newName; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="NameChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldName">Old name.</param>
        /// <param name="newName">New name.</param>
        public NameChangedEventArgs(string oldName, string newName)
        {
            // Both names are stored without validation, so either one may be null or equal to the
            // other.
            this.oldName = oldName;
            this.newName = newName;
        }
        #endregion
    }
}
