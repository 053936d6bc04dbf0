namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System;
    using CALVETIX.Shared.Types;
    /// <summary>
    /// Parameter für die Referenzänderung-Eventhandler
    /// </summary>
    public class ReferenceChangedEventArgs : EventArgs
    {
        #region Public methods

        /// <summary>
        /// Gets/Sets Wert, der angibt, ob die Änderung fortgesetzt werden soll
        /// </summary>
        public bool CancelReferenceChange
        {
            // Starts false, so the change goes ahead unless a handler sets it.
            get;
            set;
        }

        /// <summary>
        /// Refenenztyp, in den der Block geändert wird
        /// </summary>
        public MalReference ReferenceTypeAfterChanged
        {
            get;
            set;
        }

        #endregion Public methods
    }

    /// <summary>
    /// Prototyp für die Referenzänderung-Eventhandler
    /// </summary>
    public delegate void ReferenceChangedEventHandler(object sender, ReferenceChangedEventArgs e);
}
