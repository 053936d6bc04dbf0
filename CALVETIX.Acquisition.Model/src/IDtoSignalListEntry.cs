/*
 * Read-only view of an entry's signals, bytes used and split-part flags.
 */
using System.Collections.Generic;

namespace CALVETIX.Acquisition.Model
{
	public interface IDtoSignalListEntry
	{
		bool IsSplit { get; }
		bool IsSplitLastPart { get; }
		int BytesUsed { get; }
		IList<ISignal> Signals { get; }
	}
}
