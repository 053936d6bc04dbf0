using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Describes the a common axis. Common axises are defined in the MEASUREMENT section of an a2l file.
	/// This definition is used in IAxisDescription and CharacteristicAxis
	/// </summary>
	public interface IComAxisDescription
	{
		/// <summary>
		/// Identifier the common axis is referenced by from axis descriptions.
		/// </summary>
		string Identifier { get; }
		string Comment { get; }
		uint Address { get; }
		/// <summary>
		/// Signal whose current value selects the position on this axis; it is the only settable
		/// member.
		/// </summary>
		ISignal InputQuantity { get; set; }
		string Deposit { get; }
		IScaling OptScaling { get; } 
		/// <summary>
		/// Upper bound on the number of axis points stored at Address.
		/// </summary>
		ushort MaxAxisPoints { get; }
        double LowerLimit { get; }
        double UpperLimit { get; }

		/// <summary>
		/// Byte order used to decode the axis points read from the ECU.
		/// </summary>
		ByteOrder ByteOrder { get; }

		DepositType DepositType { get; }

		int AddressExt { get; } //The extension of the address on ECU in signed representation. Set by HW configurator if address_extension_type requires it or if graphical parts were imported from A2L file.

		string Unit { get; }

		/// <summary>
		/// Largest allowed difference between neighbouring axis points.
		/// </summary>
		double MaxDiff { get; }
	}
}
