// A stand-in for the IPEhub2 device plug-in and its CAN server (not shipped), written from the acquisition
// workspace's callers. Like a machine with no hub attached: no system is found, an export finds no device.
using System.Collections.Generic;

namespace CALVETIX.CanServer
{
    /// <summary>Error codes of the CAN server.</summary>
    public enum canServerError
    {
        DEVICE_NOT_REACHABLE
    }

    /// <summary>An error reported by the CAN server.</summary>
    public class CanServerException : System.Exception
    {
        public CanServerException(canServerError errorCode) : base(errorCode.ToString())
        {
            ErrorCode = errorCode;
        }

        public canServerError ErrorCode { get; }
    }
}

namespace CALVETIX.IPEhub2.PlugIn
{
    /// <summary>A connected IPEhub2 system.</summary>
    public class IPEhub2
    {
        public string Name { get; set; }
        public uint SerialNumber { get; set; }
        public uint IpAddress { get; set; }
        public uint DeviceIndex { get; set; }

        /// <summary>Lists the connected systems: none is attached.</summary>
        public static List<IPEhub2> GetIPEhub2List()
        {
            return new List<IPEhub2>();
        }

        /// <summary>Sends an application file to the system of the given device index: no device is reachable.</summary>
        public static void ExportAppFileToSystem(uint deviceIndex, string fileName)
        {
            throw new CanServer.CanServerException(CanServer.canServerError.DEVICE_NOT_REACHABLE);
        }
    }
}
