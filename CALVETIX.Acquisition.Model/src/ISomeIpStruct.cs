using System.Collections.Generic;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Model interface for SOME/IP Structs
	/// </summary>
	public interface ISomeIpStruct : ISomeIpData
	{
		/// <summary>
		/// In SOME/IP, a struct is serialized with a leading length field.
		/// </summary>
		uint Length { get; set; }

		/// <summary>
		/// A struct contains an ordered list of SOME/IP data types.
		/// </summary>
		IList<ISomeIpData> Members { get; }

		/// <summary>
		/// <para>
		/// Add a struct member, or an array or typedef to which direct members might be added.
		/// </para>
		/// The struct's Length attribute might change in this case.
		/// </summary>
		void AddMember(ISomeIpData member);
	}
}
