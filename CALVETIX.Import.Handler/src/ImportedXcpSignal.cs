using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
	/// <summary>
	/// Imported Xcp implementation of interface IXcpSignal.
	/// </summary>
	public class ImportedXcpSignal : ImportedArraySignal, IXcpSignal, IXcpFxSignal, IImportedProtocolXcp, IImportedProtocolXcpTransLayer, IXcpProtocolEcuDaqLimits
	{
		/// <summary>
		/// Watch always the most restricted protocol
		/// </summary>
		protected IImportedProtocolXcp protocol;
		/// <summary>
		/// Holds parent as XcpOnCan depending on the type of the defined protocol.
		/// Is null if no protocol is defined
		/// </summary>
		private IImportedProtocolXcpOnCan protocolXcpOnCan;
		/// <summary>
		/// Holds parent as XcpOnEthernet depending on the type of the defined protocol. Is null if no protocol is defined
		/// </summary>
		private IImportedProtocolXcpOnEthernet protocolXcpOnEthernet;
		private IImportedProtocolXcpOnTcpFx protocolXcpOnTcpFx;
		/// <summary>
		/// Holds parent as XcpOnFlexRay depending on the type of the defined protocol. Is null if no protocol is defined
		/// </summary>
		private IImportedProtocolXcpOnFlexRay protocolXcpOnFlexRay;

        /// <summary>
        /// Represents the preferred event number specified in the A2L file under /IF_DATA/DAQEVENT_FIXED/PREDEF_LIST/PREDEF.
        /// The value is set only for fixed events.
        /// By default, it is set to 0xFFFFFFFF.
        /// </summary>
        public uint PreferedEventNumber { get; set; } = UInt32.MaxValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="CALVETIX.Import.Handler.ImportedXcpSignal"/> class.
		/// </summary>
		/// <param name="sigType">Signal type.</param>
		/// <param name="s">If set to <see langword="true" /> context is set.</param>
		/// <param name="n">Signal name.</param>
		/// <param name="k">Signal key.</param>
		/// <param name="d">Signal display identifier.</param>
		public ImportedXcpSignal (ImportedSignalType sigType, bool s, string n, string k, string d)
			: base (s, n, k, d)
		{
			SignalType = sigType;
			AddressExt = 0;
			Address = 0;
			TransmissionRate = 0;
			AddressExtMixed = false;
			AddressMixed = false;
			TransmissionRateMixed = false;
			BitOperationMode = BitOperationMode.NoOperation;
			ShiftCount = 0;
			SignExtend = false;
			BitOperationModeMixed = false;
			ShiftCountMixed = false;
			SignExtendMixed = false;
		}

		/// <summary>
		/// Initialize a new instance of the <see cref="CALVETIX.Import.Handler.ImportedXcpSignal"/> class with signal
		/// type <see cref="F:CALVETIX.Acquisition.Model.ImportedSignalType.Measurement" />.
		/// </summary>
		/// <param name="s">If set to <see langword="true" /> context is set.</param>
		/// <param name="n">Signal name.</param>
		/// <param name="k">Signal key.</param>
		/// <param name="d">Signal display identifier.</param>
		public ImportedXcpSignal (bool s, string n, string k, string d)
			: this (ImportedSignalType.Measurement, s, n, k, d)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CALVETIX.Import.Handler.ImportedXcpSignal"/> class.
		/// </summary>
		/// <param name="s">If set to <see langword="true" /> [s].</param>
		/// <param name="n">The n.</param>
		/// <param name="srcSignal">The source signal for copying the properties.</param>
		/// <param name="arrayIndex">Index of the array.</param>
		public ImportedXcpSignal (bool s, string n, IXcpSignal srcSignal, int arrayIndex)
			: base (s, n, srcSignal.SignalKey, srcSignal.DisplayIdentifier)
		{
			// A copy made from one source signal starts with no mixed flags, since nothing has
			// been compared yet.
			AddressMixed = false;
			AddressExtMixed = false;
			TransmissionRateMixed = false;
			if (arrayIndex >= 0) {
				// Element addresses are spaced by whole bytes: BitCount is rounded up to bytes
				// with (BitCount + 7) / 8. Example: BitCount 12 gives a stride of 2, so arrayIndex
				// 3 lands at Address + 6. The product is computed in uint and wraps silently on
				// overflow.
				this.Address = srcSignal.Address + (arrayIndex > 0 ? ((uint)arrayIndex) * ((uint)(srcSignal.BitCount + 7) / 8) : 0);
			} else {
				// A negative arrayIndex means no element offset, so the source address is taken
				// unchanged.
				this.Address = srcSignal.Address;
			}
			AddressExt = srcSignal.AddressExt;
			// ArrayIndex keeps the caller's value, including a negative one, even though the
			// address ignores it in that case.
			ArrayIndex = arrayIndex;
			ArrayLayoutMode = srcSignal.ArrayLayoutMode;
			ArrayDimensionSizeX = srcSignal.ArrayDimensionSizeX;
			ArrayDimensionSizeY = srcSignal.ArrayDimensionSizeY;
			ArrayDimensionSizeZ = srcSignal.ArrayDimensionSizeZ;
			BitCount = srcSignal.BitCount;
			BitMask = srcSignal.BitMask;
			ByteOrder = srcSignal.ByteOrder;
			DataType = srcSignal.DataType;
			StartBit = srcSignal.StartBit;
			BitOperationMode = srcSignal.BitOperationMode;
			ShiftCount = srcSignal.ShiftCount;
			SignExtend = srcSignal.SignExtend;
			BitOperationModeMixed = false;
			ShiftCountMixed = false;
			SignExtendMixed = false;
            EventNumberFixed = srcSignal.EventNumberFixed;
            PreferedEventNumber = srcSignal.PreferedEventNumber;
            // The list reference is shared with the source signal, not copied, so a change through
            // either signal is visible in both.
            AssignableEventNumbers = srcSignal.AssignableEventNumbers;
		}

		/// <summary>
		/// Parent is necessary to handle the different types of XcpOn...
		/// </summary>
		/// <value>Sets parent object.</value>
		public override IParamObject Parent {
			set {
				// The base parent is stored first so it stays set even when the protocol cast
				// below throws.
				base.Parent = value;
				if (value == null) {
					protocol = null;
				} else {
					// The protocol is taken from the parent's parent; the cast throws
					// InvalidCastException when that object is not an IImportedProtocolXcp, and it
					// fails when value.Parent is null.
					protocol = (IImportedProtocolXcp)value.Parent;
				}
				// The typed views are refreshed on every assignment, so at most the ones matching
				// the runtime protocol type are non-null and all are null when the parent is
				// removed. The transport getters below use them to return defaults instead of
				// failing.
				this.protocolXcpOnCan = this.protocol as IImportedProtocolXcpOnCan;
				this.protocolXcpOnEthernet = this.protocol as IImportedProtocolXcpOnEthernet;
				this.protocolXcpOnTcpFx = this.protocol as IImportedProtocolXcpOnTcpFx;
				this.protocolXcpOnFlexRay = this.protocol as IImportedProtocolXcpOnFlexRay;
			}
		}

		/// <summary>
		/// Gets or sets the signal key.
		/// Setting it also splits the name into signal, ECU, frame and slot parts.
		/// </summary>
		/// <value>The signal key.</value>
		public override string SignalKey
		{
			get { return base.SignalKey; }
			set
			{
				// Parsing reads Name, not the key value, so this relies on the base setter (or
				// earlier code) having set Name.
				base.SignalKey = value;

				// Expected key shape is "signal.[ecu].[frame].[slot_rest]". Example:
				// "Speed.[Ecu1].[Frame2].[S3_x]" gives SignalName "Speed", EcuName "Ecu1",
				// FrameName "Frame2", SlotId "S3".
				int pos = Name.IndexOf(".[");
				// pos < 1 rejects both a missing marker and one at position 0, so every part must
				// be non-empty. Any failed step falls back to the whole name.
				if (pos < 1) {
					ResetNameParts();
					return;
				}
				string signalName = Name.Remove(pos);
				string rest = Name.Remove(0, pos + 2);

				pos = rest.IndexOf("].[");
				if (pos < 1) {
					ResetNameParts();
					return;
				}
				string ecuName = rest.Remove(pos);
				rest = rest.Remove(0, pos + 3);

				pos = rest.IndexOf("].[");
				if (pos < 1) {
					ResetNameParts();
					return;
				}
				string frameName = rest.Remove(pos);
				rest = rest.Remove(0, pos + 3);

				// Only the text before the first underscore is the slot id; what follows it is
				// dropped.
				pos = rest.IndexOf("_");
				if (pos < 1) {
					ResetNameParts();
					return;
				}

				// The parts are assigned only after all four parts have parsed, so a partial match
				// never leaves mixed old and new parts.
				SignalName = signalName;
				EcuName = ecuName;
				FrameName = frameName;
				SlotId = rest.Remove(pos);
			}
		}

		/// <summary>
		/// Uses the whole name as signal name and clears ECU, frame and slot parts.
		/// </summary>
		private void ResetNameParts()
		{
			SignalName = Name;
			EcuName = string.Empty;
			FrameName = string.Empty;
			SlotId = string.Empty;
		}

		/// <summary>
		/// Gets or sets a value indicating whether Xcp address mixed in regardings of a signal in a signal list.
		/// </summary>
		/// <value>Gets or sets Xcp address mixed flag.</value>
		/// <remarks>
		/// <para>
		/// Set to <see langword="true"/> if some of the signals in the signal list
		/// have not all the same Xcp address defined,
		/// otherwise it is set to <see langword="false"/>.
		/// </para>
		/// <para>
		/// Only signals with IsBaseValue = false are taken into account..
		/// </para>
		/// </remarks>
		public bool AddressMixed { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether Xcp address extension mixed in regardings of a signal in a signal list.
		/// </summary>
		/// <value>Gets or sets Xcp address extension mixed flag.</value>
		/// <remarks>
		/// <para>
		/// Set to <see langword="true"/> if some of the signals in the signal list
		/// have not all the same Xcp address extension defined,
		/// otherwise it is set to <see langword="false"/>.
		/// </para>
		/// <para>
		/// Only signals with IsBaseValue = false are taken into account.
		/// </para>
		/// </remarks>
		public bool AddressExtMixed { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether Xcp transmission rate mixed in regardings of a signal in a signal list.
		/// </summary>
		/// <value>Gets or sets Xcp transmission rate mixed flag.</value>
		/// <remarks>
		/// <para>
		/// Set to <see langword="true"/> if some of the signals in the signal list
		/// have not the same transmission rate defined,
		/// otherwise it is set to <see langword="false"/>.
		/// </para>
		/// <para>
		/// Only signals with IsBaseValue = false are taken into account.
		/// </para>
		/// </remarks>
		public bool TransmissionRateMixed { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether Xcp bit operation mode mixed in regardings of a signal in a signal list.
		/// </summary>
		/// <value>Gets or sets Xcp bit operation mode mixed flag.</value>
		/// <remarks>
		/// <para>
		/// Set to <see langword="true"/> if some of the signals in the signal list
		/// have not the same bit operation mode defined,
		/// otherwise it is set to <see langword="false"/>.
		/// </para>
		/// <para>
		/// Only signals with IsBaseValue = false are taken into account.
		/// </para>
		/// </remarks>
		public bool BitOperationModeMixed { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether Xcp shift count mixed in regardings of a signal in a signal list.
		/// </summary>
		/// <value><see langword="true"/> if Xcp shift count mixed; otherwise, <see langword="false"/>.</value>
		/// <remarks>
		/// <para>
		/// Set to <see langword="true"/> if some of the signals in the signal list
		/// have not the same shift count defined,
		/// otherwise it is set to <see langword="false"/>.
		/// </para>
		/// <para>
		/// Only signals with IsBaseValue = false are taken into account.
		/// </para>
		/// </remarks>
		public bool ShiftCountMixed { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether Xcp sign extend mixed in regardings of a signal in a signal list.
		/// </summary>
		/// <value><see langword="true"/> if Xcp sign extend mixed; otherwise, <see langword="false"/>.</value>
		/// <remarks>
		/// <para>
		/// Set to <see langword="true"/> if some of the signals in the signal list
		/// have not the same sign extend mixed,
		/// otherwise it is set to <see langword="false"/>.
		/// </para>
		/// <para>
		/// Only signals with IsBaseValue = false are taken into account.
		/// </para>
		/// </remarks>
		public bool SignExtendMixed { get; set; }

		/// <inheritdoc />
		public bool CharacteristicDescriptionMixed { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="CALVETIX.Import.Handler.ImportedXcpSignal"/> class.
		/// Copy Constructor
		/// </summary>
		/// <param name="sig">Signal to be copied</param>
		protected internal ImportedXcpSignal (ImportedXcpSignal sig)
			: base (sig)
		{
			// A copied signal keeps the source's values but resets every mixed flag; merging sets
			// them again through CompareSignalProperties.
			this.Address = sig.Address;
			this.AddressExt = sig.AddressExt;
			this.TransmissionRate = sig.TransmissionRate;
			AddressMixed = false;
			AddressExtMixed = false;
			TransmissionRateMixed = false;
			BitOperationMode = sig.BitOperationMode;
			ShiftCount = sig.ShiftCount;
			SignExtend = sig.SignExtend;
			SignExtendMixed = false;
			ShiftCountMixed = false;
			BitOperationModeMixed = false;
            EventNumberFixed = sig.EventNumberFixed;
            PreferedEventNumber = sig.PreferedEventNumber;
            // The assignable event list is shared by reference with the copied signal.
            AssignableEventNumbers = sig.AssignableEventNumbers;
            // The characteristic description is shared by reference as well.
            CharacteristicDescription = sig.CharacteristicDescription;
            CharacteristicDescriptionMixed = false;
        }

		#region IXcpSignal Members

		/// <summary>
		/// Gets or sets the Xcp address.
		/// </summary>
		/// <value>The Xcp address.</value>
		public override uint Address { get; set; }

		/// <summary>
		/// Gets or sets the Xcp address extension.
		/// </summary>
		/// <value>The Xcp address extension.</value>
		public int AddressExt { get; set; }

		/// <summary>
		/// Gets or sets the Xcp transmission rate.
		/// </summary>
		/// <value>The Xcp transmission rate.</value>
		public double TransmissionRate { get; set; }

        /// <inheritdoc />
        public bool EventNumberFixed { get; set; }

        /// <inheritdoc />
        public IList<uint> AssignableEventNumbers { get; set; }

        public ICharacteristicDescription CharacteristicDescription { get; set; }

        #endregion

        #region IXcpSignal redirects for protocol depending properties

        /// <summary>
        /// Gets an absolute path to a .edf file containing the seed and key dynamic link library for authentication.
        /// </summary>
        /// <value>Filename</value>
        public string SeedAndKeyFilename
		{
			// Every protocol redirect below reads from protocol without a null check, so it throws
			// NullReferenceException until Parent has been set to a non-null value. Setters are
			// empty: values come only from the protocol.
			get { return protocol.SeedAndKeyFilename; }
			set { }
		}
		/// <summary>
    	/// Use seed and key to unlock protections
		/// </summary>
		public bool UseSeedAndKey
		{
			// Derived from the file name; assigning this property has no effect.
			get { return !string.IsNullOrEmpty(SeedAndKeyFilename); }
            set { }
		}
		/// <summary>
        /// Memory address granularity resp. minimum memory address separation.
		/// Note: Granularity is given in Bytes but the XML-Schema specifies "Nibble" as default meaning "4 Bits".
		/// </summary>
		public byte AddressGranularity
		{
			get { return protocol.AddressGranularity; }
			set { }
		}
		/// <summary>
		/// Is 0 in most cases, the address extension is valid for all addresses.
		/// </summary>
		public byte AddrExtensionType
		{
			get { return protocol.AddrExtensionType; }
			set { }
		}
		/// <summary>
		/// Byte order of protocol type to use for XCP commands
		/// </summary>
		public ByteOrder ProtocolByteOrder
		{
			get { return protocol.ByteOrder; }
			set { }
		}
		/// <summary>
		/// Command timeout in ms; after this time an unanswered command will be repeated. Maximum is 65500.
		/// </summary>
		public uint CmdTimeout
		{
			get { return protocol.CmdTimeout; }
			set { }
		}
		/// <summary>
		/// Defines DAQ memory management of the slave.
		/// </summary>
		public byte DaqConfigType
		{
			get { return protocol.DaqConfigType; }
			set { }
		}
		/// <summary>
		/// (Write only) used by memory management
		/// </summary>
		public byte GranularityOdtEntrySizeDaq
		{
			get { return protocol.GranularityOdtEntrySizeDaq; }
			set { }
		}
		/// <summary>
		/// Identification Field returned as first byte in a DAQ ODThe DAQ ID needed to identify signals is sent
		/// as first byte in a DAQ ODT (“Identification Field”) if this option is set to “Absolute ODT number”
		/// or as four first byte (“Identification Field”) if this option is set to “Relative ODT number,
		/// absolute list number”.
		/// </summary>
		public byte IdentificationFieldType
		{
			get { return protocol.IdentificationFieldType; }
			set { }
		}
		/// <summary>
		/// Export option: Init slave
		/// </summary>
		public bool InitSlave
		{
			get { return protocol.InitSlave; }
			set { }
		}
		/// <summary>
		/// Maximum DLC (Data Link Control)
		/// </summary>
		public byte MaxCto
		{
			get { return protocol.MaxCto; }
			set { }
		}
		/// <summary>
		/// Indicates the maximum number of DAQs supported
		/// </summary>
		public ushort MaxDaq
		{
			get { return protocol.MaxDaq; }
			set { }
		}
		/// <summary>
		/// Indicates the maximum DTO (Datagram Transmission Object)
		/// </summary>
		public ushort MaxDto
		{
			get { return protocol.MaxDto; }
			set { }
		}
		/// <summary>
		/// Indicates Maximum event channel
		/// </summary>
		public ushort MaxEventChannel
		{
			get { return protocol.MaxEventChannel; }
			set { }
		}
		/// <summary>
		/// (Write only) used by memory management
		/// </summary>
		public byte MaxOdtEntrySizeDaq
		{
			get { return protocol.MaxOdtEntrySizeDaq; }
			set { }
		}
		/// <summary>
		/// Minimum DAQ memory management mode of the logger.Minimum memory management mode of the slave.
		/// </summary>
		public byte MinDaq
		{
			// MinDaq returns the protocol's minimum DAQ value.
			get { return protocol.MinDaq; }
			set { }
		}
		/// <summary>
		/// Indicates the optimization that should be used (for Arbitrary DAQ only).
		/// </summary>
		public byte OptimizationType
		{
			get { return protocol.OptimizationType; }
			set { }
		}


		/// <summary>
		/// Level 0 optional commands list.
		/// </summary>
		public byte[] OptionalCmdList
		{
			get { return protocol.OptionalCmdList; }
			set { }
		}
		/// <summary>
		/// Level 0 optional commands list.
		/// Differs only in datatype of the optional commands list.
		/// </summary>
		public OptionalCommandList OptionalCommandList
		{
			// A new wrapper is built on every read, so changes made to the returned object are not
			// kept.
			get { return new OptionalCommandList(OptionalCmdList); }
			set { }
		}

		/// <summary>
		/// Defines how to read overload indication of a slave and how a logger shall react to it.These fields are
		/// much used and define how to read an overload indication of a XCP slave.
		/// </summary>
		public byte OverloadIndicationType
		{
			get { return protocol.OverloadIndicationType; }
			set { }
		}
		/// <summary>
		/// PID offset of ODT 0 if "Identification Field" = "Absolute ODT number"
		/// </summary>
		public bool PidOffSupported
		{
			get { return protocol.PidOffSupported; }
			set { }
		}
		/// <summary>
		/// Export option: To select the transmitted time if no prescaler was set
		/// </summary>
		public bool PrescalerSupported
		{
			get { return protocol.PrescalerSupported; }
			set { }
		}
		/// <summary>
		/// If DAQ lists are not stimative a store DAQ is required at the end of the configuration
		/// </summary>
		public bool StoreDaqSupported
		{
			get { return protocol.StoreDaqSupported; }
			set { }
		}
		/// <summary>
		/// Uses Electronic Part Number stored in ECU instead of version number for identification.
		/// </summary>
		public bool UseEpk
		{
			get { return protocol.UseEpk; }
			set { }
		}
		/// <summary>
		/// Indicates whether resume mode shall be used (for logging only)
		/// </summary>
		public bool ResumeOn
		{
			get { return protocol.ResumeOn; }
			set { }
		}
		/// <summary>
		/// No DAQ lists need to be reconfigured when a slave goes to sleep and resumes.
		/// </summary>
		public bool ResumeOnSupported
		{
			get { return protocol.ResumeOnSupported; }
			set { }
		}
		/// <summary>
		/// Export option: Slave Initialisation Data
		/// </summary>
		public byte[] SlaveInitData
		{
			get { return protocol.SlaveInitData; }
			set { }
		}
		/// <summary>
		/// Export option: Slave Initialisation Data Pointer
		/// </summary>
		public uint SlaveInitDataAddress
		{
			get { return protocol.SlaveInitDataAddress; }
			set { }
		}
		/// <summary>
		/// Export option: Slave Initialisation Data Pointer Extension
		/// </summary>
		public byte SlaveInitDataAdrExtension
		{
			get { return protocol.SlaveInitDataAdrExtension; }
			set { }
		}
		/// <summary>
		/// The time stamp mode is written by logger, eventually a different value as in description
		/// file is written to the memory location.
		///</summary>
		public bool TimeStampFixed
		{
			get { return protocol.TimeStampFixed; }
			set { }
		}
		/// <summary>
		/// Defines the resolution of the time stamp
		///</summary>
		public DaqTimestampUnit TimeStampResolution
		{
			get { return protocol.TimeStampResolution; }
			set { }
		}
		/// <summary>
		/// Defines the size of the time stamp (on XCP Slave)
		///</summary>
		public byte TimeStampSize
		{
			get { return protocol.TimeStampSize; }
			set { }
		}
		/// <summary>
		/// TimeStampSize gives the length in bytes of the timestamp.
		/// The resolution is given in 1/TimeStampTicks with TimeStampResolution as the unit.
		/// If the slave has a free running counter, the resulting timestamps will wrap around from the maximum values.
		///</summary>
		public int TimeStampTicks
		{
			get { return protocol.TimeStampTicks; }
			set { }
		}
		/// <summary>
		/// Use NO-VALUE as the value for channels which have expired.
		/// </summary>
		public bool UseNoValueTimeout
		{
			get { return protocol.UseNoValueTimeout; }
			set { }
		}
		/// <summary>
		/// Version of XCP command set which is requested for this ASAP2 file.
		/// </summary>
		public ushort Version
		{
			get { return protocol.Version; }
			set { }
		}

		/// <remarks>
		/// After an error response the master must wait for a specified time before resuming to send data.
		/// </remarks>
		public ushort WaitTimeAfterError
		{
			get { return protocol.WaitTimeAfterError; }
			set { }
		}

        /// <inheritdoc />
        public double CpuLoadMaxTotal
        {
            // The cast throws InvalidCastException when the protocol does not implement
            // IXcpProtocolEcuDaqLimits.
            get { return ((IXcpProtocolEcuDaqLimits)protocol).CpuLoadMaxTotal; }
            set { }
        }

		#endregion

		/// <summary>
		/// Protocol
		/// </summary>
		public override IImportedProtocol Protocol {
			get { return this.protocol; }
		}

		#region IImportedProtocolXcpTransLayer Members

		/// <summary>
		/// Gets or sets the transport layer version exported from A2L.
		/// </summary>
		/// <value>The transport layer version exported from A2L.</value>
		/// <remarks>
		/// Should be obsolete but kept for compatibility.
		/// </remarks>
		public ushort TransportLayerVersion
		{
			// The cast throws InvalidCastException when the protocol does not implement
			// IImportedProtocolXcpTransLayer.
			get { return ((IImportedProtocolXcpTransLayer)this.protocol).TransportLayerVersion; }
			set { }
		}

		/// <summary>
		/// Gets or sets the Xcp transport layer.
		/// </summary>
		/// <value>The Xcp transport layer.</value>
		public string TransportLayerName
		{
			get { return protocol.TransportLayerName; }
			set { }
		}

		#endregion

		#region IXcpSignal redirects for transport layer depending properties

		/// <summary>
		/// CAN bus speed in MBaud
		/// </summary>
		/// <value>The bus speed.</value>
		public uint Baudrate
		{
			// Transport-specific getters return 0, empty, None, Unknown, default or null when the
			// protocol is not of the matching type.
			get { return (this.protocolXcpOnCan == null ? 0 : this.protocolXcpOnCan.Baudrate); }
			set { }
		}

		/// <summary>
		/// CAN ID for Master --> Slave
		/// </summary>
		/// <value>The CAN ID for Master --> Slave.</value>
		public uint CanIDMaster
		{
			get { return (this.protocolXcpOnCan == null ? 0 : this.protocolXcpOnCan.CanIDMaster); }
			set { }
		}

		/// <summary>
		/// CAN ID for Slave --> Master
		/// </summary>
		/// <value>The CAN ID for Slave --> Master.</value>
		public uint CanIDSlave
		{
			get { return (this.protocolXcpOnCan == null ? 0 : this.protocolXcpOnCan.CanIDSlave); }
			set { }
		}

		/// <summary>
		/// Max DLC (Data Link Control) required
		/// </summary>
		/// <value>max DLC required.</value>
		public bool MaxDlcRequired
		{
			get { return (this.protocolXcpOnCan == null ? false : this.protocolXcpOnCan.MaxDlcRequired); }
			set { }
		}

		/// <summary>
		/// Destination IP address of the XCP on Ethernet on UDP
		/// </summary>
		/// <value>The IP address.</value>
		public string DestIpAddress
		{
			get { return (this.protocolXcpOnEthernet == null ? string.Empty : this.protocolXcpOnEthernet.DestIpAddress); }
			set { }
		}

		/// <summary>
        /// Destination port of the XCP on Ethernet on UDP, TCP or TcpFx
		/// </summary>
		/// <value>The destination port.</value>
		public ushort DestPort
		{
			get { return (this.protocolXcpOnEthernet == null ? (ushort)0 : this.protocolXcpOnEthernet.DestPort); }
			set { }
		}


		/// <summary>
        /// Hostname of the XCP on Ethernet on UDP, TCP or TcpFx
		/// </summary>
		/// <value>The host name.</value>
		public string HostName
		{
			get { return (this.protocolXcpOnEthernet == null ? string.Empty : this.protocolXcpOnEthernet.HostName); }
			set { }
		}

		/// <summary>
		/// Media type of the XCP on Ethernet on UDP
		/// Reduced to either IEEE_802_3 or ETH_II for MediaType = Ethernet.
		/// </summary>
		/// <value>Type of the media.</value>
		public MediaType MediaType
		{
			get { return (this.protocolXcpOnEthernet == null ? MediaType.Auto : this.protocolXcpOnEthernet.MediaType); }
			set { }
		}

		/// <summary>
		/// Source IP address of the XCP on Ethernet on UDP
		/// </summary>
		/// <value>The IP address.</value>
		public string SrcIpAddress
		{
			get { return (this.protocolXcpOnEthernet == null ? string.Empty : this.protocolXcpOnEthernet.SrcIpAddress); }
			set { }
		}

		/// <summary>
		/// Subnet mask of the XCP on Ethernet on UDP
		/// </summary>
		/// <value>The subnet mask.</value>
		public string SubNetMask
		{
			get { return (this.protocolXcpOnEthernet == null ? string.Empty : this.protocolXcpOnEthernet.SubNetMask); }
			set { }
		}

		/// <summary>
		/// IP Address Type
		/// </summary>
		/// <value>The IP address.</value>
		public IPAddressType IpAddressType
		{
			get { return (this.protocolXcpOnEthernet == null ? IPAddressType.Unknown : this.protocolXcpOnEthernet.IpAddressType); }
			set { }
		}

		/// <summary>
		/// Destination IPv6 address
		/// </summary>
		/// <value>The IP address.</value>
		public string DestinationIPv6Address
		{
			get { return (this.protocolXcpOnEthernet == null ? string.Empty : this.protocolXcpOnEthernet.DestIPv6Address); }
			set { }
		}

        /// <summary>
        /// Source IPv6 address
        /// </summary>
        /// <value>The IP address.</value>
        public string SourceIPv6Address
        {
            get { return (this.protocolXcpOnEthernet == null ? string.Empty : this.protocolXcpOnEthernet.SrcIPv6Address); }
            set { }
        }

        //XcpOnTcpFx
        /// <summary>
        /// Gets the converter version.
        /// </summary>
        /// <value>The converter version.</value>
        public uint ConverterVersion
        {
            get { return (this.protocolXcpOnTcpFx == null ? 0 : this.protocolXcpOnTcpFx.ConverterVersion); }
            set { }
        }

        /// <summary>
        /// Gets the converter file path.
        /// </summary>
        /// <value>The converter file name.</value>
        public string FirmwareFilePath
        {
            get { return (this.protocolXcpOnTcpFx == null ? string.Empty : this.protocolXcpOnTcpFx.FirmwareFilePath); }
            set { }
        }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <value>The firmware version.</value>
        public uint XcpModuleVersion
        {
            get { return (this.protocolXcpOnTcpFx == null ? 0 : this.protocolXcpOnTcpFx.XcpModuleVersion); }
            set { }
        }

        /// <summary>
        /// Configured pCluster Parameter T1
        /// </summary>
        public ushort T1
		{
			get { return (this.protocolXcpOnFlexRay == null ? (ushort)0 : this.protocolXcpOnFlexRay.T1); }
			set { }
		}

		/// <summary>
		/// FlexRay XML Cluster Description file name
		/// </summary>
		/// <value>File name</value>
		public string FibexFileName 
		{
			get { return (this.protocolXcpOnFlexRay == null ? string.Empty : this.protocolXcpOnFlexRay.FibexFileName); }
			set {}
		}

		/// <summary>
		/// FlexRay cluster identifier
		/// </summary>
		/// <value>The cluster identifier.</value>
		public string ClusterId
		{
			get { return (this.protocolXcpOnFlexRay == null ? string.Empty : this.protocolXcpOnFlexRay.ClusterId); }
			set { }
		}

		/// <summary>
		/// FlexRay nax cluster parameter
		/// </summary>
		/// <value>FlexRay nax cluster parameter value: equal to the specified default value on master side or zero on slave side</value>
		public byte Nax
		{
			get { return (this.protocolXcpOnFlexRay == null ? (byte)0 : this.protocolXcpOnFlexRay.Nax); }
			set { }
		}

		/// <summary>
		/// Gets the XCP header format type.
		/// </summary>
		/// <value>The header format type of a XCP header.</value>
		public XcpOnFlexRayHeaderFormatType HeaderFormat 
		{
			get { return (this.protocolXcpOnFlexRay == null ? default(XcpOnFlexRayHeaderFormatType) : this.protocolXcpOnFlexRay.HeaderFormat); }
			set { }
		}

		/// <summary>
		/// Gets the packet alignment type.
		/// </summary>
		/// <value>The alignment type.</value>
		public PacketAlignmentType PacketAlignment
		{
			get { return (this.protocolXcpOnFlexRay == null ? default(PacketAlignmentType) : this.protocolXcpOnFlexRay.PacketAlignment); }
			set { }
		}

		/// <summary>
		/// Command-Class-Buffer with message ID cB00
		/// </summary>
		/// <value>The command buffer 00.</value>
		public IXcpProtocolFlexRayBuffer InitialCmdBuffer 
		{
			// A null result here means the protocol is not XCP on FlexRay or no parent is set.
			get { return (this.protocolXcpOnFlexRay == null ? null : this.protocolXcpOnFlexRay.InitialCmdBuffer); }
			set { }
		}

		/// <summary>
		/// Response/ERR-Reception-Buffer with message ID cB03
		/// </summary>
		/// <value>The response or error buffer.</value>
		public IXcpProtocolFlexRayBuffer InitialCmdResponseOrErrorBuffer 
		{
			get { return (this.protocolXcpOnFlexRay == null ? null : this.protocolXcpOnFlexRay.InitialCmdResponseOrErrorBuffer); }
			set { }
		}

		/// <summary>
		/// STIM-/DAQ-/EV-/SERV-Buffers with message IDs cB10-cB1F
		/// </summary>
		/// <value>The buffer pool.</value>
		public IList<IXcpProtocolFlexRayBuffer> PoolBuffer 
		{ 
			get { return (this.protocolXcpOnFlexRay == null ? null : this.protocolXcpOnFlexRay.PoolBuffer); }
			set { }
		}


		#endregion

		#region IXcpSignal Members

		/// <inheritdoc/>
		public byte[] OptionalLevel1CmdList
		{
			get { return protocol.OptionalLevel1CmdList; }
			set { }
		}

		/// <inheritdoc/>
		public OptionalCommandList OptionalCommandListLevel1
		{
			// A new wrapper is built on every read, as with OptionalCommandList.
			get { return new OptionalCommandList(OptionalLevel1CmdList); }
			set { }
		}

		/// <summary>
		/// Gets or sets the bit operation mode.
		/// </summary>
		/// <value>The bit operation mode.</value>
		public BitOperationMode BitOperationMode { get; set; }

		/// <summary>
		/// Gets or sets the shift count.
		/// </summary>
		/// <value>The shift count.</value>
		public uint ShiftCount { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the sign is extended.
		/// </summary>
		/// <value><see langword="true"/> if the sign is extended; otherwise, <see langword="false"/>.</value>
		public bool SignExtend { get; set; }
		#endregion

		#region IXcpSignal Members

        /// <inheritdoc/>
        public uint DaqMemoryConsumptionDaqMemoryLimit
        {
            // Same cast as CpuLoadMaxTotal: it fails when the protocol lacks the DAQ limits
            // interface.
            get { return ((IXcpProtocolEcuDaqLimits)protocol).DaqMemoryConsumptionDaqMemoryLimit; }
            set { }
        }

        /// <inheritdoc/>
		public ushort DaqMemoryConsumptionDaqSize
		{
			get { return protocol.DaqMemoryConsumptionDaqSize; }
			set { }
		}

		/// <inheritdoc/>
		public ushort DaqMemoryConsumptionOdtSize
		{
			get { return protocol.DaqMemoryConsumptionOdtSize; }
			set { }
		}

		/// <inheritdoc/>
		public ushort DaqMemoryConsumptionOdtEntrySize
		{
			get { return protocol.DaqMemoryConsumptionOdtEntrySize; }
			set { }
		}

		/// <inheritdoc/>
		public ushort DaqMemoryConsumptionOdtDaqBufferElementSize
		{
			get { return protocol.DaqMemoryConsumptionOdtDaqBufferElementSize; }
			set { }
		}

		/// <inheritdoc/>
		public ushort DaqMemoryConsumptionOdtStimBufferElementSize
		{
			get { return protocol.DaqMemoryConsumptionOdtStimBufferElementSize; }
			set { }
		}
		#endregion
	}
}
