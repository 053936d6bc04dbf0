/*
 * Imported FlexRay protocol, which adds only a baud rate.
 */
using System;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolFlexRay : IImportedProtocol
    {
        UInt32 Baudrate { get; }
    }
}
