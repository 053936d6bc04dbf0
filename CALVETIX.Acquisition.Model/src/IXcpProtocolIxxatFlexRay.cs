using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// XCP on Flexray tunneled via IXXAT converter using TCP-IP connection.
	/// </summary>
	/// <seealso cref="IXcpProtocolTcp"/>
	/// <seealso cref="IXcpProtocolEthernet"/>
	public interface IXcpProtocolIxxatFlexRay : IXcpProtocolTcp, IXcpProtocolEthernet
	{
		/// <summary>
		/// Gets or sets the version of the IXXAT CAGE XCP module running on GENy2
		/// </summary>
		uint XcpModuleVersion { get; set; }

		/// <summary>
		/// Gets or sets the version of the Flexray IXXAT converter.
		/// </summary>
		uint ConverterVersion { get; set; }

		/// <summary>
		/// Gets or sets the file path for the converter GCC files (pc file system).
		/// </summary>
		string FirmwareFilePath { get; set; }
	}
}
