/*
 * Contract for offset adjustment: groups are created from a name, comment and number, and
 * StartOffsetAdjust takes the list of channels to work on.
 */
using System.Collections.Generic;

namespace CALVETIX.Visual.Types
{
	public interface IOffsetAdjust
	{
		List<IOffsetAdjustGroup> Groups { get; }
		IOffsetAdjustGroup CreateGroup(string groupName, string comment, int groupNum);
		void StartOffsetAdjust(IList<IOffsetAdjustChannel> channelList);
		EMode Mode { get; }
		string PathToLayoutFile { get; }

	}
}
