using System.Collections.Generic;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// A signal fill list with DAQ packet templates.
    /// </summary>
    internal class DtoSignalFillList : List<IDtoSignalListEntry>, IDtoSignalFillList
    {
    }
}
