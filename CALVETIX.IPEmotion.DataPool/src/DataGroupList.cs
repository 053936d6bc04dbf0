using System.Collections.Generic;

namespace CALVETIX.IPEmotion.DataPool
{
	/// <summary>
	/// Describes a list of DataGroups.
	/// </summary>
	/// 
	/// <seealso cref="System.Collections.Generic.List{T}" />
	internal class DataGroupList : List<DataGroup>
	{
	}
}
