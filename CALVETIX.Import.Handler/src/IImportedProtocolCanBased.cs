/*
 * Adds a baud rate to imported protocols that run on CAN.
 */
using System;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolCanBased : IImportedProtocol
    {
        UInt32 Baudrate { get; }
    }
}
