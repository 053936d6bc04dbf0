namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Signal inside a PDU message, tied to that message by its ID.
    /// </summary>
    public interface IPduSignal : IImportedSignal, ISignal
    {
        #region Attributes

        /// <summary>
        /// Id of message containing the signal
        /// </summary>
        uint MessageID
        {
            get;
            set;
        }

        /// <summary>
        /// Bit position of the signal in the message
        /// </summary>
        int UpdateBitPosition
        {
            // Bit position of the signal's update bit, separate from StartBit.
            get;
            set;
        }
        #endregion
    }
}
