/*
 * Extends XCP on TCP with a converter version, a firmware file path and an XCP module version.
 */
using System;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolXcpOnTcpFx : IImportedProtocolXcpOnTcp
    {
        UInt32 ConverterVersion { get; }
        string FirmwareFilePath { get; }
        UInt32 XcpModuleVersion { get; }
    }
}
