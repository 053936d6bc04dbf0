/*
 * XCP settings that do not depend on the transport. It combines the base protocol, the transport
 * layer name and version, and the ECU DAQ limits. Members cover seed and key, address granularity,
 * byte order, command timeout, DAQ and ODT sizing, timestamps, slave init data and resume options.
 * Transport-specific contracts for CAN, Ethernet and FlexRay derive from it.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;
using System;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolXcp : IImportedProtocol, IImportedProtocolXcpTransLayer, IXcpProtocolEcuDaqLimits
    {
        string SeedAndKeyFilename { get; }
        Boolean UseSeedAndKey { get; }

        byte AddressGranularity { get; }
        byte AddrExtensionType { get; }
        ByteOrder ByteOrder { get; }
        UInt32 CmdTimeout { get; }
        byte DaqConfigType { get; }
        byte GranularityOdtEntrySizeDaq { get; }
        byte IdentificationFieldType { get; }
        Boolean InitSlave { get; }
        byte MaxCto { get; }
        UInt16 MaxDaq { get; }
        UInt16 MaxDto { get; }
        UInt16 MaxEventChannel { get; }
        byte MaxOdtEntrySizeDaq { get; }
        byte MinDaq { get; }
        byte OptimizationType { get; }
        /// <summary>
        /// Optional commands come both as raw bytes and as an OptionalCommandList, and a second
        /// such pair for level 1 follows further down.
        /// </summary>
        byte[] OptionalCmdList { get; }
        OptionalCommandList OptionalCommandList { get; }
        byte OverloadIndicationType { get; }
        Boolean PidOffSupported { get; }
        Boolean PrescalerSupported { get; }
        Boolean ResumeOn { get; }
        Boolean ResumeOnSupported { get; }
        /// <summary>
        /// Slave init data is given as its bytes together with a target address and an address
        /// extension.
        /// </summary>
        byte[] SlaveInitData { get; }
        UInt32 SlaveInitDataAddress { get; }
        byte SlaveInitDataAdrExtension { get; }
        Boolean TimeStampFixed { get; }
        DaqTimestampUnit TimeStampResolution { get; }
        byte TimeStampSize { get; }
        int TimeStampTicks { get; }
        Boolean UseEpk { get; }
        bool UseNoValueTimeout { get; }
        UInt16 Version { get; }
        UInt16 WaitTimeAfterError { get; }

        byte[] OptionalLevel1CmdList { get; }
        OptionalCommandList OptionalCommandListLevel1 { get; }

        Boolean StoreDaqSupported { get; }

    }
}
