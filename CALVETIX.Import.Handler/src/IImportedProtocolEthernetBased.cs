/*
 * Adds a baud rate and an MTU to imported protocols that run over Ethernet.
 */
using System;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolEthernetBased : IImportedProtocol
    {
        UInt32 Baudrate { get; }
        UInt32 MTU { get; }
    }
}
