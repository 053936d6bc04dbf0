namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Basic properties for XCP transport layers.
	/// </summary>
	public interface IXcpProtocolTransLayer
	{
		/// <summary>
		/// Version of the XCP transport layer specification. It is separate from
		/// IXcpProtocol.Version.
		/// </summary>
		ushort TransportLayerVersion { get; set; }

		/// <summary>
		/// Gets or sets the name of the transport layer.
		/// Contains "CAN" or "TCP-IP" or "FlexRay" or empty "".
		/// </summary>
		/// <value>
		/// The name of the transport layer.
		/// </value>
		string TransportLayerName { get; set; }
	}
}
