namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Certain data types may appear in SOME/IP.
	/// </summary>
	public enum SomeIpMemberType
	{
		/// <summary>
		/// Kinds of SOME/IP data that can appear as members of a struct or typedef.
		/// </summary>
		Signal,
		Struct,
		Array,
		TypeDef
	}
}
