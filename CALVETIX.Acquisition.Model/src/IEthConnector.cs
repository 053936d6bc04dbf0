using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Ethernet connector, derives from Signal List
	/// </summary>
	public interface IEthConnector : IBusConnector, IConnector, ISignalList, IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, IMLogConnector, IBusConnectorParameter
    {
        /// <summary>
        /// each Ethernet connector has an ethernet index
        /// which describes the index in the configuration software 
        /// and identifies the logical interface 
        /// </summary>
        uint EthIndex { get; set; }

        /// <summary>
        /// the ethernet mediatype of the connector, used to determine the physical medium
        /// </summary>
        MediaType MediaType { get; set; }

        /// <summary>
        /// signals of the connector
        /// </summary>
        ISignalArray SignalList { get; }

        /// <summary>
        /// removes the extender from the collection
        /// </summary>
        void RemoveExtender();
    }
}
