/*
 * Derives from the CAN-based contract, so it keeps Baudrate and adds message lengths in bytes and
 * a version.
 */
using System;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolLin : IImportedProtocolCanBased
    {
        byte[] MessageLengths { get; }
        double Version { get; }
    }
}
