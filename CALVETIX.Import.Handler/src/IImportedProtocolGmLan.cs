/*
 * CAN-based GMLAN settings: the addressing mode, the request and response CAN IDs, timing values
 * in milliseconds, the memory address width in bytes, mode and version, and the limits on PIDs and
 * DPIDs per request.
 */
namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolGmLan : IImportedProtocolCanBased
    {
        uint AddressingMode { get; }
        uint ExtResponseTimeoutMs { get; }
        byte MemoryAddressSizeInBytes { get; }
        int Mode { get; }
        uint NoMissingResponseForReInit { get; }
        uint PhysicalRequestCanId { get; }
        uint RequestDelayMs { get; }
        uint ResponseTimeoutMs { get; }
        uint UsdtResponseCanId { get; }
        uint UudtResponseCanId { get; }
        int Version { get; }
        uint MaxPidInRequest { get; }
        uint MaxDpidInRequest { get; }
    }
}
