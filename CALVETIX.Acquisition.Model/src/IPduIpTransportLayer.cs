using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// A transport layer (i.e. UDP or TCP) for IP
    /// </summary>
    public interface IPduIpTransportLayer : IEthernetTransportLayer, IEthernetTransportLayerProperties
    {
        /// <summary>
        /// List of all containing messages
        /// </summary>
        IParamObjectList MessageList
        {
            // Untyped IParamObjectList; entries are added as IPduMessage.
            get;
        }

        /// <summary>
        /// Adds a message to the layer
        /// </summary>
        /// <param name="msgToAdd">Pdu to add</param>
        void AddMessage(IPduMessage msgToAdd);

        /// <summary>
        /// Removes a message from the layer
        /// </summary>
        /// <param name="msgToRemove">Pdu to remove</param>
        void RemoveMessage(IPduMessage msgToRemove);

        #region Attributes

        /// <summary>
        /// This is the pdu ID for the protocol container messages
        /// </summary>
        uint[] ContainerPduIds
        {
            // An array, so one layer can have several container PDU IDs.
            get; 
            set; 
        }

        /// <summary>
        /// Format of the pdu header in all messages.
        /// </summary>
        PduHeaderType ContainerPduHeaderType
        {
            // Applies to all messages in this layer.
            get;
            set;
        }
        #endregion
    }
}
