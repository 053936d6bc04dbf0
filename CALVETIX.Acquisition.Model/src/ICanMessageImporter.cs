namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// This class represents a CAN message used during import.
    /// </summary>
    public interface ICanMessageImporter : ICanMessage
    {
        #region Properties
        /// <summary>
        /// Gets/sets the comment.
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Gets/sets the optional cycle time.
        /// </summary>
        double CycleTime { get; set; }

        /// <summary>
        /// Gets/sets the boolean whether cycle time exists or not
        /// </summary>
        bool Cyclic { get; set; }
        #endregion

        /// <summary>
        /// Moves a CAN signal to the given CAN message
        /// </summary>
        /// <param name="canDbSignal">the CAN DB signal to move</param>
        /// <param name="destinationMessage">the destination message</param>
        void MoveSignalToMessage(ICanDBSignal canDbSignal, ICanMessage destinationMessage);

        /// <summary>
        /// Moves a CAN signal to the given CAN message
        /// </summary>
        /// <param name="canDbSignal">the CAN DB signal to move</param>
        /// <param name="destinationPdu">the destination PDU</param>
        void MoveSignalToPdu(ICanDBSignal canDbSignal, IPdu destinationPdu);
    }
}
