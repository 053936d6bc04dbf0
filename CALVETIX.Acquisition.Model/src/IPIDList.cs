/*
 * A collection of IPID entries that also lists signals, with read-only ushort AvailableMin and
 * AvailableMax bounds.
 */
using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    public interface IPIDList : IGenericParamObjectCollection<IPID>, ISignalList
    {
        ushort AvailableMax { get; }
        ushort AvailableMin { get; }
    }
}
