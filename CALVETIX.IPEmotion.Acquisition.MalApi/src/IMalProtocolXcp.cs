namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System;
    using System.Collections.Generic;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface des XCP-Protokolls
    /// </summary>
    public interface IMalProtocolXcp : IMalProtocol, IMalNode
    {
        /// <summary>
        /// Gets or sets the Address Granularity.
        /// </summary>
        byte AddressGranularity
        {
			get;
            set;
        }

        /// <summary>
        /// Gets or sets the Address Extension Type.
        /// </summary>
        byte AddrExtensionType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Byte Order.
        /// </summary>
        ByteOrder ByteOrder
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Command Timeout.
        /// </summary>
        uint CmdTimeout
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Dynamic DAQ List Allocation Scheme.
        /// </summary>
        byte DaqConfigType
        {
            get;
            set;
        }

        byte GranularityOdtEntrySizeDaq
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Identification Type.
        /// </summary>
        byte IdentificationFieldType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Maximum CTO Size.
        /// </summary>
        byte MaxCto
        {
            // A byte, so a CTO is at most 255 bytes, while the ushort MaxDto below allows up to
            // 65535.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Maximum Number of DAQ Lists.
        /// </summary>
		ushort MaxDaq
        {
            // ushort bounds the DAQ list count to 65535; MinDaq below is only a byte, 0..255.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Maximum DTO Size.
        /// </summary>
		ushort MaxDto
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Maximum Number of Event Channels.
        /// </summary>
		ushort MaxEventChannel
        {
            get;
            set;
        }

        byte MaxOdtEntrySizeDaq
        {
            get;
            set;
        }

        byte MinDaq
        {
            get;
            set;
        }

        byte OptimizationType
        {
            get;
            set;
        }

        /// <summary>
        /// Setting replaces the whole array; unlike the CCP interface there is no separate use flag
        /// here.
        /// </summary>
        byte[] OptionalCmdList
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Overload Indication Type.
        /// </summary>
        byte OverloadIndicationType
        {
            get;
            set;
        }

        bool PidOffSupported
        {
            get;
            set;
        }

        bool PrescalerSupported
        {
            get;
            set;
        }

        /// <summary>
        /// Configuration &quot;Supplied Functions&quot; is always enabled Switch/Value for EuRoc Option.
        /// </summary>
        bool UseEpk
        {
            get;
            set;
        }

        bool ResumeOn
        {
            get;
            set;
        }

        bool ResumeOnSupported
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Version.
        /// </summary>
		ushort Version
        {
            get;
            set;
        }

        /// <summary>
        /// Wait time before executing a command after a slave has reported that it is not able to accept another command at the moment.
        /// </summary>
        ushort WaitTimeAfterError
        {
            // No unit is given here; compare the uint CmdTimeout above.
            get;
            set;
		}

        /// <summary>
        /// Soll automatisch ein Seed &amp; Key Mechanismus ausgeführt werden.
        /// </summary>
        bool UseSeedAndKey
        {
            // Paired with SeedAndKeyFilename, which names the DLL to run.
            get;
            set;
        }

        /// <summary>
        /// Complete path and file name of the user DLL performs the seed&amp;key algorithm.
        /// </summary>
        string SeedAndKeyFilename
        {
            get;
            set;
        }

        /// <summary>
        /// Initialise slave using SET_MTA and Download commands before configuring the master.
        /// </summary>
        bool InitSlave
        {
            // Works with SlaveInitData, SlaveInitDataAddress and SlaveInitDataAdrExtension, which
            // together describe one download target.
            get;
            set;
        }

        /// <summary>
        /// Binary byte array needed to initialize the slave.
        /// </summary>
        byte[] SlaveInitData
        {
            get;
            set;
        }

        /// <summary>
        /// Target address for the byte array needed to initialize the slave.
        /// </summary>
        uint SlaveInitDataAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Address extension for the byte array needed to initialize the slave.
        /// </summary>
        byte SlaveInitDataAdrExtension
        {
            get;
            set;
        }

        ushort TransportLayerVersion
        {
            get;
            set;
        }

        /// <summary>
        /// A 2-byte timestamp wraps after 65536 ticks; at 1 µs per tick that is about 65.5 ms.
        /// </summary>
        byte TimeStampSize
        {
            get;
            set;
        }

        DaqTimestampUnit TimeStampResolution
        {
            get;
            set;
        }

        /// <summary>
        /// One timestamp count lasts ticks times the resolution unit, e.g. 10 ticks at 1 µs give 10
        /// µs.
        /// </summary>
        int TimeStampTicks
        {
            get;
            set;
        }

        bool TimeStampFixed
        {
            get;
            set;
        }

        /// <summary>
        /// Returns DAQ list references
        /// </summary>
        List<IMalDaqListXcp> DaqListXcpList
        {
            // Get-only: DAQ lists are added or removed on the returned list itself.
            get;
        }
    }
}
