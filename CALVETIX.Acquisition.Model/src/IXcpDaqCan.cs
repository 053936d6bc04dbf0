namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Model interface for a DAQ list's CAN transport layer associated with the corresponding XCP protocol.
	/// </summary>
	public interface IXcpDaqCan : IXcpDaqTransLayer
	{
		/// <summary>
		/// Gets or sets the can identifier the XCP protocol should use
		/// </summary>
		/// <value>
		/// The can identifier.
		/// </value>
		uint CanID { get; set; }
	}
}
