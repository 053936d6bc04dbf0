/*
 * UDS over CAN FD, which adds the Fd-prefixed maximum DLC, sample point and Sjw values.
 */
namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolUdsCanFd : IImportedProtocolUds
    {
        byte FdMaxDlc { get; }
        byte FdReceiverSamplePoint { get; }
        byte FdSjw { get; }
        byte FdSenderSamplePoint { get; }
    }
}
