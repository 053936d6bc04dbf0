using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    ///<summary>
    ///The class represents a client resource
    ///</summary>
    public class ProtocolRessource
    {
        #region Constructors

        /// <summary>
        /// Leaves the ECU address at uint.MaxValue, which CheckForConflict treats as "no address":
        /// such a resource never counts as sharing an address, so any match on the CAN id is a
        /// conflict.
        /// </summary>
        public ProtocolRessource(uint canId, ProtocolTypes protocolType)
        {
            CanId = canId;
            ProtocolType = protocolType;
            EcuAddress = uint.MaxValue;
        }

        public ProtocolRessource(uint canId, ProtocolTypes protocolType, uint ecuAddress)
        {
            CanId = canId;
            ProtocolType = protocolType;
            EcuAddress = ecuAddress;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the address of the ECU.
        /// </summary>
        /// <value>The address of the ECU.</value>
        public uint EcuAddress { get; set; }

        /// <summary>
        /// Gets or sets the type of the protocol.
        /// </summary>
        /// <value>The type of the protocol.</value>
        public ProtocolTypes ProtocolType { get; set; }

        /// <summary>
        /// Gets or sets the can id.
        /// </summary>
        /// <value>The can id.</value>
        public uint CanId { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Checks for conflict.
        /// </summary>
        /// <param name="ressourceToCheck">The ressource to check.</param>
        public bool CheckForConflict(ProtocolRessource ressourceToCheck)
        {
            if (CanId != ressourceToCheck.CanId)
            {
                return false;
            }

            // Two resources on the same CAN id coexist only when both use the same protocol and
            // the same real ECU address, for example id 0x7E0 with address 0x10 on each side.
            if (EcuAddress != uint.MaxValue && EcuAddress == ressourceToCheck.EcuAddress &&
                ProtocolType == ressourceToCheck.ProtocolType)
                return false;
            // Same CAN id with a differing protocol or address, or no address on this side, is a
            // conflict.
            return true;
        }

        #endregion
    }
}
