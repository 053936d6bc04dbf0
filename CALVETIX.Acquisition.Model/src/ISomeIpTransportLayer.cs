using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// An ethernet transport layer of <see cref="ISomeIpProtocol"/>. Might be put in here in case these interfaces are used to specify
	/// other deterministic ethernet protocols in the future.
	/// </summary>
	public interface ISomeIpTransportLayer : IEthernetTransportLayer, IEthernetTransportLayerProperties
	{
		/// <summary>
		/// Message definitions which are sent in this transport layer.
		/// </summary>
		IParamObjectList SomeIpMessageList { get; }

		/// <summary>
		/// Add a message which is sent in this transport layer.
		/// </summary>
		void AddSomeIpMsg(ISomeIpMessage msgToAdd);

		/// <summary>
		/// Remove a message.
		/// </summary>
		void RemoveSomeIpMsg(ISomeIpMessage msgToRemove);
	}
}
