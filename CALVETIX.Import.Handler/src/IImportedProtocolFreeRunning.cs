/*
 * CAN-based imported protocol whose IsJ1939 flag marks whether it is J1939.
 */
namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolFreeRunning : IImportedProtocolCanBased
    {
        bool IsJ1939 { get; }
    }
}
