/*
 * Wraps an ECU's DAQ limits object in a new limit info object through one static method.
 */
using System.Runtime.CompilerServices;

namespace CALVETIX.Acquisition.Model
{
    public static class XcpProtocolEcuDaqListLimits
    {
        public static XcpProtocolEcuDaqListLimitInfo XcpDaqListMemoryUsage(IXcpProtocolEcuDaqLimits proto)
        {
            // Each call builds a new info object, and nothing is cached between calls.
            return new XcpProtocolEcuDaqListLimitInfo(proto);
        }
    }
}
