using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Protocol data unit: header, ID, length, byte order and the signals it contains.
    /// </summary>
    public interface IPdu : IParamObject, ISignalList
    {
        #region Attributes

        /// <summary>
        /// Type of the pdu header.
        /// </summary>
        PduHeaderType HeaderType
        {
            get;
            set;
        }

        /// <summary>
        /// Pdu id containing message id as well as a message type identifier and an additional version identifier.
        /// This is the id used to send and receive the pdu.
        /// </summary>
        uint PduID
        {
            // Bundles the message ID with type and version identifiers, so it differs from a bare
            // message ID.
            get;
            set;
        }

        /// <summary>
        /// Length of the pdu including pdu header, length and pdu identifier.
        /// </summary>
        uint Length
        {
            // Covers header, length and identifier fields as well as the payload, so it exceeds
            // the payload size.
            get;
            set;
        }

        /// <summary>
        /// Byte order of the pdu and signals within the pdu
        /// </summary>
        ByteOrder ByteOrder
        {
            // Applies to both the PDU and every signal inside it.
            get;
            set;
        }

        /// <summary>
        /// Comment of the pdu
        /// </summary>
        string Comment
        {
            get;
            set;
        }
        #endregion

        #region Operations

        /// <summary>
        /// Adds a signal to the pdu
        /// </summary>
        /// <param name="signal">Signal to add</param>
        void AddSignal(ISignal signal);

        /// <summary>
        /// Removes a signal from the pdu
        /// </summary>
        /// <param name="signal">Signal to remove</param>
        void RemoveSignal(ISignal signal);
        #endregion
    }
}
