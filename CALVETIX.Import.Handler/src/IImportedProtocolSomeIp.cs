/*
 * Ethernet-based SOME/IP protocol that inherits the baud rate and MTU and adds a one-byte version.
 */
using System;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolSomeIp : IImportedProtocolEthernetBased
    {
        Byte Version { get; }
    }
}
