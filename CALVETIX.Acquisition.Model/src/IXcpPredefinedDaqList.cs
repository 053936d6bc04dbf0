using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Model interface for a DAQ list of type predefined associated with the corresponding XCP protocol.
	/// </summary>
	public interface IXcpPredefinedDaqList : IXcpDaqList
	{
		/// <summary>
		/// Gets or sets the Odt list.
		/// </summary>
		/// <value>
		/// The Odt list.
		/// </value>
		IOdtList OdtList { get; }

		/// <summary>
		/// Add an Odt to this list.
		/// </summary>
		/// <param name="odt"></param>
		void AddOdt(IOdt odt);

		/// <summary>
		/// Remove an Odt from this list.
		/// </summary>
		/// <param name="odt"></param>
		void RemoveOdt(IOdt odt);
	}
}
