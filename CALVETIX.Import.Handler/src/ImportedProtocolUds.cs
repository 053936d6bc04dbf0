/*
 * Adds CAN bit timing, tester addressing, trace settings and block size to the UDS base settings;
 * the class is abstract, so only derived protocols such as the CAN and CAN FD variants are
 * created.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public abstract class ImportedProtocolUds : ImportedProtocolUdsBase, IImportedProtocolUds, IUdsProtocol
    {
        public uint Baudrate { get; set; }
        public double SamplePoint { get; set; }
        public byte BtlCycles { get; set; }
        public byte Sjw { get; set; }
        public uint TesterAddr { get; set; }
        public uint TesterTxCanID { get; set; }
        public UDSTraceFormat TraceFormat { get; set; }
        public uint TraceMode { get; set; }
        public byte BlockSize { get; set; }
        public ushort BlockSizeOverride { get; set; }
    }
}
