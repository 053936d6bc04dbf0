using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// SOME/IP protocol that owns transport layers and exposes their signals.
    /// </summary>
    public interface ISomeIpProtocol : IEthernetBasedProtocol, ISignalList
    {
        #region Parameter/Attributes

        /// <summary>
        /// This version is the version of the ip header
        /// Current version of this header is version 1
        /// </summary>
        byte Version
        {
            get;
            set;
        }

        /// <summary>
        ///  List of all containing messages 
        /// </summary>
        IParamObjectList SomeIpTransportLayerList
        {
            // Untyped IParamObjectList; entries are added as ISomeIpTransportLayer.
            get;
        }
        #endregion

        /// <summary>
        /// Adds a transport layer to the protocol
        /// </summary>
        /// <param name="layerToAdd">TransportLayer to add</param>
        void AddSomeIpTransportLayer(ISomeIpTransportLayer layerToAdd);

        /// <summary>
        /// Removes a transport layer from the protocol
        /// </summary>
        /// <param name="layerToRemove">TransportLayer to remove</param>
        void RemoveSomeIpTransportLayer(ISomeIpTransportLayer layerToRemove);
    }
}
