/*
 * A PID slot with a settable ushort id and predefined flag, plus a read-only signal reference,
 * size and empty-slot flag.
 */
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    public interface IPID : IParamObject
    {
        bool IsEmptySlot { get; }
        bool IsPredefined { get; set; }
        ushort Pid { get; set; }
        ISignalRef SignalRef { get; }
        byte Size { get; }
    }
}
