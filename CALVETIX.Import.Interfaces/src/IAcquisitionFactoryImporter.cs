/*
 * Protocol-dependent capabilities asked of the acquisition factory: polling channel limit, and
 * whether signals can be combined or split and bit masks considered.
 */
using CALVETIX.Shared.Types;


namespace CALVETIX.Import.Interfaces
{
    public interface IAcquisitionFactoryImporter
    {
        int GetMaxPollingChannelCount(ProtocolTypes protoType);

        bool CanCombineSignals(ProtocolTypes protoType);
        bool ConsiderBitMask(ProtocolTypes protoType);
        bool CanSplitSignals(ProtocolTypes protoType);
    }
}
