using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Collection of parameters that describe the physical layout, on PDU level for example, 
	/// if it has a size other than that of its datatype. For Dynamic text signals, for example, this type defines
	/// whether strings are zero-terminated or have prepended length info, what its encoding is etc.
	/// </summary>
	public interface IVariableSizedSignalDefinition
	{
		/// <summary>
		/// Gets or sets the length of the prefix of a variable sized PDU bytearray that contains the byte count for a particular string or byte array.
		/// <para>Allowed values are 0, 8, 16, 24, 32.</para>
		/// </summary>
		/// <value>
		/// The length of the prefix.
		/// </value>
		int PrefixedLengthBits { get; set; }

		/// <summary>
		/// Gets or sets the string termination.
		/// </summary>
		/// <value>
		/// The string termination.
		/// </value>
		StringTerminationType StringTermination { get; set; }

		/// <summary>
		/// Gets or sets the string encoding.
		/// </summary>
		/// <value>
		/// The string encoding.
		/// </value>
		StringEncodingType StringEncoding { get; set; }

		/// <summary>
		/// Gets or sets a value indicating what length info (if any) is encoded in a variable sized data area.
		/// This is either a fixed at design time parameter or is encoded in the data within a pdu.
		/// </summary>
		/// <value>
		/// The string length information.
		/// </value>
		StringLengthInfoType StringLengthInfo { get; set; }

		/// <summary>
		/// Gets or sets the minimum length for variable sized strings or bytearrays.
		/// </summary>
		/// <value>
		/// The minimum length.
		/// </value>
		uint StringMinLength { get; set; }

		/// <summary>
		/// Gets or sets the maximum length for variable sized strings or bytearrays.
		/// </summary>
		/// <value>
		/// The maximum length.
		/// </value>
		uint StringMaxLength { get; set; }
	}
}
