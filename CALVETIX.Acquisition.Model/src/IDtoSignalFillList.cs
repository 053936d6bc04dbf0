using System.Collections.Generic;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// The entries packed into one DTO of a DAQ list.
    /// </summary>
    public interface IDtoSignalFillList : IList<IDtoSignalListEntry>
    {
    }
}
