namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Represents a CCP DAQ list.
    /// </summary>
    public interface ICcpDaqList : IDaqList
    {
        #region Methodes
        /// <summary>
        /// Adds a CCP signal.
        /// </summary>
        /// <param name="sig">the CCP signal to add</param>
        /// <param name="signalAlreadyExists">true if this ccp signal is already beeing referenced by some other daq list</param>
        void AddSignal(ICcpSignal sig, bool signalAlreadyExists);

        /// <summary>
        /// Removes a CCP signal.
        /// </summary>
        /// <param name="sig">the signal to remove</param>
        /// <param name="signalWillBeReused">true if this ccp signal will be used by another daq list, false otherwise</param>
        void RemoveSignal(ICcpSignal sig, bool signalWillBeReused);
        #endregion Methodes

        #region can hack
        /// <summary>
        /// Get/sets the can id. (hack for CCP CAN hacking)
        /// </summary>
        uint CanId { get; set; }
        #endregion can hack

        #region DAQ-LIST
        /// <summary>
        /// Stored as uint; no range is given here.
        /// </summary>
        uint EventNumber { get; set; }

        uint FirstPid { get; set; }

        /// <summary>
        /// Byte-sized, so a list length above 255 cannot be stored.
        /// </summary>
        byte ListLength { get; set; }

        uint ListNumber { get; set; }
        #endregion DAQ-LIST
    }
}
