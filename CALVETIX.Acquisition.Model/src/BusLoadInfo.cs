using System.Collections;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// The CAN bus load, in percent of the baud rate, that the DAQ lists of a CCP or XCP on CAN
    /// protocol cause: each list sends one frame per ODT in every sample interval (ms). Polling
    /// lists and lists without an interval send nothing. Protocols that are not CAN based, or
    /// have no baud rate, give NaN (not calculable).
    /// </summary>
    public static class BusLoadInfo
    {
        // Bits of a CAN frame with eight data bytes, stuff bits included at worst.
        private const double BitsPerFrame = 135;

        public static double BusLoad(IProtocol protocol)
        {
            ICanBasedProtocol canProtocol = protocol as ICanBasedProtocol;
            if (canProtocol == null || canProtocol.Baudrate == 0)
                return double.NaN;
            IEnumerable daqLists = protocol is ICcpProtocol ccp ? ccp.DaqLists
                : protocol is IXcpProtocol xcp ? (IEnumerable)xcp.DaqListList : null;
            double framesPerSecond = 0;
            if (daqLists != null)
            {
                foreach (object item in daqLists)
                {
                    IDaqList daqList = item as IDaqList;
                    if (daqList == null || daqList.DaqType == DaqType.Polling || daqList.SampleInterval <= 0)
                        continue;
                    int odts = item is ICcpDaqList ccpList ? ccpList.ListLength : item is IXcpDaqList xcpList ? xcpList.MaxOdt : 1;
                    framesPerSecond += System.Math.Max(odts, 1) * 1000.0 / daqList.SampleInterval;
                }
            }
            return framesPerSecond * BitsPerFrame / canProtocol.Baudrate * 100.0;
        }
    }
}
