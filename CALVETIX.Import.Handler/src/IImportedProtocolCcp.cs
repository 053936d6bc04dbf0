/*
 * Imported CCP settings on the CAN-based contract, which also inherit ISeedNKeyedProtocol. The
 * optional commands are exposed both as a byte array and as an OptionalCommandList, and Sjw is the
 * only writable member.
 */
using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolCcp : IImportedProtocolCanBased, Acquisition.Model.ISeedNKeyedProtocol
    {
        ByteOrder ByteOrder { get; }
        Boolean BytesOnly { get; }
        UInt32 CRO { get; }
        UInt32 DTO { get; }
        byte[] OptionalCmdList { get; }
        OptionalCommandList OptionalCommandList { get; }
        Boolean UseOptionalCmds { get; }
        Boolean ResumeOn { get; }
        UInt32 StationID { get; }

        Boolean UseEpk { get; }

        byte Sjw { set; get; }
    }
}
