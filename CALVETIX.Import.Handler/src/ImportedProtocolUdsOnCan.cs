/*
 * Concrete UDS-over-CAN protocol whose constructor sets the UDS protocol type, a 500000 baud rate
 * and the ediabas trace format.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedProtocolUdsOnCan : ImportedProtocolUds
    {
        public ImportedProtocolUdsOnCan()
        {
            ProtocolType = ProtocolTypes.UDS;
            Baudrate = 500000;
            TraceFormat = UDSTraceFormat.ediabas;
        }
    }
}
