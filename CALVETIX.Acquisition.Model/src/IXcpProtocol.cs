using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Model interface for the XCP Protocol.
    /// </summary>
    public interface IXcpProtocol : IProtocol, ISeedNKeyedProtocol
    {
        /// <summary>
        /// Adds a DAQ list to DaqListList.
        /// </summary>
        void AddDaqList(IXcpDaqList daqList);

        /// <summary>
        /// Removes a DAQ list from DaqListList.
        /// </summary>
        void RemoveDaqList(IXcpDaqList daqList);

        /// <summary>
        /// This is one of three address granularity parameters determining the MTA number
        /// representation size and hence influencing Length of all commands
        /// using MTA numbers (SHORT_UPLOAD for Example).
        /// </summary>
        byte AddressGranularity { get; set; }

        /// <summary>
        /// Controls the address extension parameter of all XCP commands
        /// </summary>
        byte AddrExtensionType { get; set; }

        /// <summary>Gets or sets the byte order.</summary>
        /// <value>The byte order.</value>
        ByteOrder ByteOrder { get; set; }

        /// <summary>
        /// This is a command timeout applied for all commands except
        /// UPLOAD, UPLOAD_NEXT, DOWNLOAD, PROGRAM, PROGRAM_NEXT and
        /// MOVE.
        /// The Latter commands will timeout according to the pattern
        /// set by T1 and T2
        /// </summary>
        uint CmdTimeout { get; set; }

        /// <summary>
        /// Defines whether this Protocol supports Dynamic or
        /// predefined DAQ Lists
        /// </summary>
        byte DaqConfigType { get; set; }

        /// <summary>
        /// Hold a reference to individually configured
        /// (dynamic) Daq Lists.
        /// </summary>
        IGenericParamObjectCollection<IXcpDaqList> DaqListList { get; }

        /// <summary>
        /// This is one of three address granularity parameters
        /// </summary>
        byte GranularityOdtEntrySizeDaq { get; set; }

        /// <summary>
        /// How should a Server map foreign Can Ids
        /// </summary>
        byte IdentificationFieldType { get; set; }

        /// <summary>
        /// Whether slave initialisation is done for this protocol; it goes with SlaveInitData and
        /// the related address and extension.
        /// </summary>
        bool InitSlave { get; set; }

        /// <summary>
        /// Maximum Length of CS --> Slave Commands
        /// </summary>
        byte MaxCto { get; set; }

        /// <summary>
        /// max dynamically configurable DAQ Lists
        /// </summary>
        ushort MaxDaq { get; set; }

        /// <summary>
        /// Maximum length of Slave --> CS Transfers
        /// </summary>
        ushort MaxDto { get; set; }

        /// <summary>
        /// Maximum number of event channels the slave offers. A DAQ list's EventNo and a signal's
        /// event numbers refer to these channels.
        /// </summary>
        ushort MaxEventChannel { get; set; }

        /// <summary>
        /// Maximum Signal Size in one ODT Entry (8bit --&gt;0xFF;
        /// 16bit --&gt;0xFFFF; 32bit --&gt;0xFFFFFFFF)
        /// </summary>
        byte MaxOdtEntrySizeDaq { get; set; }

        /// <summary>
        /// Minimum number of supported DAQ Lists==1 (slave fixed
        /// event driven DAQ Lists only)+2* (free cyclic DAQ Lists)
        /// Example: 1*2 + 4*2 = 10 --> minDaq = 0x0A
        /// </summary>
        byte MinDaq { get; set; }

        /// <summary>
        /// Optimisation type the slave reports for laying out DAQ lists.
        /// </summary>
        byte OptimizationType { get; set; }

        /// <summary>
        /// List of Optional CMDs supported by this Protocol.
        /// </summary>
        byte[] OptionalCmdList { get; set; }

        /// <summary>
        /// How the slave reports a DAQ overload.
        /// </summary>
        byte OverloadIndicationType { get; set; }

        /// <summary>
        /// Whether the slave supports DAQ transfers without a packet identifier.
        /// </summary>
        bool PidOffSupported { get; set; }

        /// <summary>
        /// Whether a DAQ list prescaler is supported. It goes with IXcpDaqList.Prescaler.
        /// </summary>
        bool PrescalerSupported { get; set; }
        /// <summary>
        /// Whether the EPK is used for this protocol.
        /// </summary>
        bool UseEpk { get; set; }
        /// <summary>
        /// Whether RESUME mode is enabled. Expected only when ResumeOnSupported is true.
        /// </summary>
        bool ResumeOn { get; set; }
        /// <summary>
        /// Whether the slave supports RESUME mode.
        /// </summary>
        bool ResumeOnSupported { get; set; }

        /// <summary>
        /// Initialisation bytes written to the slave at SlaveInitDataAddress with
        /// SlaveInitDataAdrExtension.
        /// </summary>
        byte[] SlaveInitData { get; set; }
        /// <summary>
        /// Target address for SlaveInitData.
        /// </summary>
        uint SlaveInitDataAddress { get; set; }
        /// <summary>
        /// Address extension used together with SlaveInitDataAddress.
        /// </summary>
        byte SlaveInitDataAdrExtension { get; set; }

		/// <summary>Gets or sets the transport layer.</summary>
		/// <value>The transport layer.</value>
		IXcpProtocolTransLayer TransportLayer { get; set; }

		/// <summary>
		/// Whether the per-list NoValueTimeout of the DAQ lists is applied.
		/// </summary>
		bool UseNoValueTimeout { get; set; }

		/// <summary>
		/// Version of the XCP Standard implemented.
		/// Older versions:
		/// 1.0 = 0x0100: Initial Release
		/// </summary>
		ushort Version { get; set; }

        /// <summary>
        /// Wait time after an error before the next action.
        /// </summary>
        ushort WaitTimeAfterError { get; set; }

        /// <summary>
        /// Size of the DAQ timestamp. It is read together with TimeStampResolution and
        /// TimeStampTicks.
        /// </summary>
        byte TimeStampSize { get; set; }

        /// <summary>
        /// Hardware driven time stamp uint, means the unit to that the time stamp clock is running:
        /// 0:1Ns
        /// 1:10 Ns
        /// 2:100 Ns
        /// 3:1 us
        /// 4:10 us
        /// 5:100 us
        /// 6:1 ms
        /// 7:10 ms
        /// 8:100 ms
        /// 9-255: Reserved.
        /// </summary>
        DaqTimestampUnit TimeStampResolution { get; set; }

        /// <summary>
        /// Hardware driven time stamp ticks (1 to 65535), if fix.
        /// </summary>
        int TimeStampTicks { get; set; }

        /// <summary>
        /// If false, the hardware driven time stamp ctrl is configureable for bypass, ticks etc. on Daq.
        /// </summary>
        bool TimeStampFixed { get; set; }

        /// <summary>
        /// Calibration pages of this protocol.
        /// </summary>
        IParamObjectList CalibrationPages { get; }

        /// <summary>
        /// Adds a calibration page. The parameter name daqList is kept as declared.
        /// </summary>
        void AddCalibrationPage(IXcpCalibrationPage daqList);

        /// <summary>
        /// Removes a calibration page from CalibrationPages.
        /// </summary>
        void RemoveCalibrationPage(IXcpCalibrationPage daqList);

		/// <summary>
		/// List of Optional CMDs supported by this Protocol.
		/// </summary>
		byte[] OptionalLevel1CmdList { get; set; }

		/// <summary>
		/// If true, the store function for at least one DAQ cycle (<see cref="IDaqList.StoreIfWasActive"/>) is supported in this protocol.
		/// </summary>
		bool StoreDaqSupported { get; set; }
	}
}
