/*
 * CAN FD variant of the UDS-over-CAN protocol that adds the data-phase timing fields. The base
 * constructor runs first and sets 500000 baud and the ediabas trace format. This constructor then
 * changes the type, raises the baud rate to 2000000 and turns UseFd on. The copy constructor
 * chains to this(), so a copy starts from these defaults and only then takes the source values.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;
using ISignal = CALVETIX.Acquisition.Model.ISignal;
using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Handler
{
    public class ImportedProtocolUdsOnCanFd : ImportedProtocolUdsOnCan, IImportedProtocolUdsCanFd, IUdsProtocolCanFd
    {
        public ImportedProtocolUdsOnCanFd()
        {
            ProtocolType = ProtocolTypes.UDSonCANFD;
            Baudrate = 2000000;
            UseFd = true;
        }

        /// <summary>
        /// Applies the CAN FD defaults and then copies the baud rate, the data rate and FD fields
        /// listed here; the ones IImportedProtocolUdsCanFd lacks are read as in the UDS sync.
        /// </summary>
        public ImportedProtocolUdsOnCanFd(IImportedProtocolUdsCanFd srcProto) : this()
        {
            Baudrate = srcProto.Baudrate;
            // Datarate, UseFd, FdBtlCycles, FdSyncEdge and transceiver delay compensation exist
            // only on IUdsProtocolCanFd. A source that is not one leaves Datarate, FdBtlCycles and
            // FdSyncEdge at 0, compensation off and UseFd true.
            IUdsProtocolCanFd srcProtoFd = srcProto as IUdsProtocolCanFd;
            if (srcProtoFd != null)
            {
                Datarate = srcProtoFd.Datarate;
                UseFd = srcProtoFd.UseFd;
                FdBtlCycles = srcProtoFd.FdBtlCycles;
                FdSyncEdge = srcProtoFd.FdSyncEdge;
                FdTransceiverDelayCompensation = srcProtoFd.FdTransceiverDelayCompensation;
            }
            FdMaxDlc = srcProto.FdMaxDlc;
            FdSenderSamplePoint = srcProto.FdSenderSamplePoint;
            FdSjw = srcProto.FdSjw;
            FdReceiverSamplePoint = srcProto.FdReceiverSamplePoint;
        }

        public double Datarate { get; set; }
        public bool UseFd { get; set; }
        public byte FdBtlCycles { get; set; }
        public byte FdSjw { get; set; }
        public byte FdReceiverSamplePoint { get; set; }
        public byte FdSyncEdge { get; set; }
        public byte FdSenderSamplePoint { get; set; }
        public bool FdTransceiverDelayCompensation { get; set; }
        public byte FdMaxDlc { get; set; }
    }
}
