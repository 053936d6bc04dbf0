namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System;

    /// <summary>
    /// Parameter für eine MAL-Knoten-Löschung
    /// </summary>
    public class MalNodeDeletionEventArgs : EventArgs
    {
        #region Public methods

        /// <summary>
        /// Gets/Sets Wert, der angibt, ob das Löschen fortgesetzt werden soll.
        /// </summary>
        public bool CancelDeletion
        {
            // Starts false, so deletion proceeds unless a handler sets it to true.
            get;
            set;
        }

        #endregion Public methods
    }

    /// <summary>
    /// Prototyp eines MAL-Knoten-Löschung Ereignisses
    /// </summary>
    public delegate void MalNodeDeletionEventHandler(object sender, MalNodeDeletionEventArgs e);
}
