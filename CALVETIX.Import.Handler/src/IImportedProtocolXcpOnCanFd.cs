/*
 * Extends XCP on CAN with Fd-prefixed settings: the transfer baud rate, the maximum DLC and
 * whether it is required, bit timing values and a transceiver delay compensation flag.
 */
namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolXcpOnCanFd : IImportedProtocolXcpOnCan
    {
        uint FdTransferBaudrate { get; }
		byte FdMaxDlc { get; }
		bool FdMaxDlcRequired { get; }
        byte FdBtlCycles { get; }
        byte FdReceiverSamplePoint { get; }
		byte FdSjw { get; }
		byte FdSyncEdge { get; }
        byte FdSenderSamplePoint { get; }
        bool FdTransceiverDelayCompensation { get; }
    }
}
