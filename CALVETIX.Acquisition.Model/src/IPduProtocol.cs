using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Ethernet PDU protocol that owns transport layers, each of which holds messages.
    /// </summary>
    public interface IPduProtocol : IEthernetBasedProtocol, ISignalList
    {
     
        /// <summary>
        ///  List of all containing messages 
        /// </summary>
        IParamObjectList TransportLayerList
        {
            // Untyped IParamObjectList; entries are added as IPduIpTransportLayer.
            get;
        }

        /// <summary>
        /// Adds a transport layer to the protocol
        /// </summary>
        /// <param name="layerToAdd">TransportLayer to add</param>
        void AddTransportLayer(IPduIpTransportLayer layerToAdd);

        /// <summary>
        /// Removes a transport layer from the protocol
        /// </summary>
        /// <param name="layerToRemove">TransportLayer to remove</param>
        void RemoveTransportLayer(IPduIpTransportLayer layerToRemove);
    }
}
