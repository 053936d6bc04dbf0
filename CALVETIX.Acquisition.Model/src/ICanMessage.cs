namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// This class represents a CAN/CANFD message.
    /// </summary>
    public interface ICanMessage : Shared.Model.IParamObject, ISignalList
    {
        #region Methodes
        /// <summary>
        /// Adds a Can Signal to this message
        /// </summary>
        /// <param name="signal"></param>
        void AddSignal(ICanDBSignal signal);

        /// <summary>
        /// Removes a Can Signal from this message
        /// </summary>
        /// <param name="signal"></param>
        void RemoveSignal(ICanDBSignal signal);
        #endregion Methodes

        #region Properties
        /// <summary>
        /// Gets/sets the dlc.
        /// </summary>
        ushort Length { get; set; }

        /// <summary>
        /// Get/sets the can id.
        /// </summary>
        uint CanID { get; set; }

        /// <summary>
        /// Gets/sets the CAN mask for Bus Scan = 2048 => Dynamically filled from Can Signals
        /// </summary>
        uint CanMask { get; set; }

        /// <summary>
        /// Gets/sets the sender of this CAN message.
        /// </summary>
        string Sender { get; set; }

        /// <summary>
        /// Gets/sets if this CAN message is transmitted with CAN FD or classic CAN Frame
        /// </summary>
        bool IsFd { get; set; }
        #endregion Properties

        #region Pdus
        /// <summary>
        /// Adds a dynamic PDU.
        /// </summary>
        /// <param name="pdu">the PDU</param>
        void AddPdu(IPdu pdu);

        /// <summary>
        /// Removes a dynamic PDU.
        /// </summary>
        /// <param name="pdu">the PDU</param>
        void RemovePdu(IPdu pdu);
        #endregion
    }
}
