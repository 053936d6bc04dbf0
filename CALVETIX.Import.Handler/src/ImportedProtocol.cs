/*
 * Defines imported protocol descriptions for CAN, CAN FD, CCP and DLT over TCP or UDP, plus the
 * DLT message and signal-size entries that hang under them, and the text used to name a protocol
 * and report its signal count. Each protocol keeps its display Name in step with its ProtocolType
 * through EProtocolToString, which turns the enum's highest set bit into an index into one shared
 * name table. Child objects such as DAQ lists, calibration pages, DLT messages and signals get
 * their Parent set to the owner when added. DLT protocols and messages carry sticky "Mixed" flags
 * that CompareProtocols and CompareMessages raise when compared objects disagree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Import.Handler.Properties;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;
using CALVETIX.Import.UdsAcquisitionXmlImporter;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        public delegate void MessageEvent(object sender, MessageEventArgs e);

        public partial class CsvSelectedSignalList : List<CsvSelectedSignal>
        {
            /// <summary>
            /// Looks for the signal in array3dSignalNames, trying its SignalKey first and its Name
            /// only if the key gives no match, using invariant culture with or without case.
            /// </summary>
            bool IsSignalIn3DArraySignalNameList(IImportDialogSignal signal, bool compareNamesCaseInsensitive)
            {
                // An empty name list means no signal can match, so the lookup is skipped.
                if (array3dSignalNames.Count < 1)
                {
                    return false;
                }
                string oneString = array3dSignalNames.FirstOrDefault(o =>
                    string.Compare(o, signal.SignalKey, compareNamesCaseInsensitive
                        ? StringComparison.InvariantCultureIgnoreCase
                        : StringComparison.InvariantCulture) == 0);
                // The Name is tried only as a fallback when no entry matched the key.
                if (string.IsNullOrEmpty(oneString))
                {
                    oneString = array3dSignalNames.FirstOrDefault(o =>
                        string.Compare(o, signal.Name, compareNamesCaseInsensitive
                            ? StringComparison.InvariantCultureIgnoreCase
                            : StringComparison.InvariantCulture) == 0);
                }
                return !string.IsNullOrEmpty(oneString);
            }
        }

        public enum SignalRejectReason
        {
            BitCountExceedsPlugInLimit = 0,
            DataTypeNotSupportedByPlugIn = 1
        }

        /// <summary>
        /// Its numeric values are read as positions, so new members go at the end.
        /// </summary>
        enum SpnSignalType    // important: has to be the same order as included in XSD
        {
            SpnStatusSignal = 0,
            SpnStatusFMISignal = 1,
            SpnStatusOccuranceCountSignal = 2,
            Dm1StatusSignal = 3,
        }

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        enum LabVersion
        {
            // keep in sync with XSD numbering (InvestigationV1_0)
            Version_1_0 = 0,
            Version_1_1 = 1,
            Version_1_2 = 2,
            /// <summary>
            /// Version_1_X sits apart from the 0, 1, 2 sequence, so a check for "newer than 1.2" by
            /// comparing numbers would also take in this value.
            /// </summary>
            Version_1_X = 99,

            Version_Unknown = -1
        }
    }

    /// <summary>
    /// Pairs a J1939 signal key with its data filters and an active flag; the values are set only
    /// by the constructor and stay fixed after that.
    /// </summary>
    class J1939SignalWithFilter
    {
        public J1939SignalWithFilter(string key, IGenericParamObjectCollection<IDataFilter> filter, bool activeState)
        {
            SignalKey = key;
            DataFilter = filter;
            IsActive = activeState;
        }

        public string SignalKey { get; private set; }

        public IGenericParamObjectCollection<IDataFilter> DataFilter { get; private set; }

        public bool IsActive { get; private set; }
    }

    /// <summary>
    /// Abstract Element: Must not be instantiated! Use only for typed references
    /// </summary>
    public abstract class ImportedProtocol : SignalList, IImportedProtocol
    {
        protected ProtocolTypes protocolType;

        /// <summary>
        /// The base constructor runs before any derived constructor sets ProtocolType, so
        /// protocolType still holds its default here and Name is the name for zero until the setter
        /// runs.
        /// </summary>
        protected ImportedProtocol()
        {            
            Name = new EProtocolToString(protocolType, 0).ToString();
        }

        public string ProtocolName
        {
            get { return Name; }
        }

        // similar to using XXX = AAA.AAA typedefs, this typed reference is needed, since base class currently is the used typed reference inside any method of this class
        public new ProtocolTypes ProtocolType
        {
            get { return protocolType; }
            set
            {
                protocolType = value;
                Name = new EProtocolToString(protocolType, 0).ToString();
            }
        }
    }

    public class ImportedProtocolCanBased : ImportedProtocol, ICanBasedProtocol
    {
        public uint Baudrate { get; set; }
        public double SamplePoint { get; set; }

        public byte BtlCycles { get; set; }

        public byte Sjw { get; set; }
    }

    public class ImportedProtocolCanFdBased : ImportedProtocolCanBased, ICanFdBasedProtocol
    {
        public double Datarate { get; set; }

        public bool UseFd { get; set; }

        public byte FdReceiverSamplePoint { get; set; }

        public byte FdBtlCycles { get; set; }

        public byte FdSjw { get; set; }

        public byte FdSyncEdge { get; set; }

        public byte FdSenderSamplePoint { get; set; }

        public bool FdTransceiverDelayCompensation { get; set; }
    }

    public enum EProtocolToStringType { Short, Full }

    public partial class EProtocolToString
    {
        /// <summary>
        /// The order of entries is the index that ProtocolName computes; index 0 is the undefined
        /// name and index 13 is J1939.
        /// </summary>
        public static string[] ProtocolNames =
        {
            Resources.PROTOCOL_NAME_UNDEFINED, Resources.PROTOCOL_NAME_CCP, Resources.PROTOCOL_NAME_KWP_ON_CAN, Resources.PROTOCOL_NAME_FREERUNNING, Resources.PROTOCOL_NAME_GMLAN
            , Resources.PROTOCOL_NAME_XCP_ON_CAN, Resources.PROTOCOL_NAME_LIN, Resources.PROTOCOL_NAME_XCP_ON_FLEXRAY, Resources.PROTOCOL_NAME_UDS
            , Resources.PROTOCOL_NAME_XCP_ON_UDP, Resources.PROTOCOL_NAME_XCP_ON_TCP, Resources.PROTOCOL_NAME_XCP_ON_TCPFX, Resources.PROTOCOL_NAME_FLEXRAY
            , Resources.PROTOCOL_NAME_J1939, Resources.PROTOCOL_NAME_XCP_ON_CAN_FD, Resources.PROTOCOL_NAME_SOME_IP, Resources.PROTOCOL_NAME_SIGNAL_PDU,
            Resources.PROTOCOL_NAME_UDS_ON_CAN_FD, Resources.PROTOCOL_NAME_UDS_ON_ETH,
            Resources.PROTOCOL_NAME_DLT_ON_TCP, Resources.PROTOCOL_NAME_DLT_ON_UDP
        };

        readonly ProtocolTypes protoType;
        readonly int           signalCount;
        /// <summary>
        /// Set only by the three-argument constructor; otherwise false, so no conflict note is
        /// added.
        /// </summary>
        readonly bool          conflicted;

        public EProtocolToString(ProtocolTypes proto, int signals)
        {
            protoType = proto;
            signalCount = signals;
        }

        public EProtocolToString(ProtocolTypes proto, int signals, bool conflict)
            : this(proto, signals)
        {
            conflicted = conflict;
        }

        public EProtocolToString(ProtocolTypes proto)
            : this(proto, 0)
        {
        }

        /// <summary>
        /// One name table serves the short and the full form.
        /// </summary>
        public EProtocolToString(ProtocolTypes proto, EProtocolToStringType type)
            : this(proto, 0)
        {
        }

        /// <summary>
        /// Name at the position of the highest set bit plus one (None gives the first name).
        /// J1939WithDiagnostic has no name of its own and shows the J1939 name, so the names after
        /// it sit one lower.
        /// </summary>
        public string ProtocolName
        {
            get
            {
                int i = 0;
                // Counts shifts until the value is zero, which gives the position of the highest
                // set bit plus one; a value of 1 gives i = 1 (CCP name), zero gives i = 0.
                for (var v = (uint)protoType; v != 0; v >>= 1) i++;
                // A highest bit position giving i = 14 is lowered to 13, so it shares the J1939
                // name, and each later position lands one entry lower; for example i = 15 becomes
                // 14, the CAN FD XCP name.
                if (i > 13) i--;
                return ProtocolNames[i];
            }
        }

        public ProtocolTypes ProtocolType
        {
            get { return protoType; }
        }

        public override string ToString()
        {
            // A positive count shows the name with its count and, if conflicted is set, a conflict
            // warning in parentheses.
            if (signalCount > 0)
            {
                return string.Format(Resources.MESSAGE_PROTOCOL_SIGNAL_COUNT, ProtocolName, signalCount) + (conflicted ? "  (" + string.Format(Resources.WARNING_PROTOCOL_CONFLICT_DETECTED, ProtocolName) + ")" : "");
            }

            // A negative count is shown as its absolute value with the fake-protocol warning; for
            // example -5 is shown as 5 signals plus that warning. The conflicted flag is not used
            // on this path.
            if (signalCount < 0)
            {
                return string.Format(Resources.MESSAGE_PROTOCOL_SIGNAL_COUNT, ProtocolName, -signalCount) + "  (" + string.Format(Resources.WARNING_FAKE_PROTOCOL, ProtocolName) + ")";
            }


            // With a count of zero only the plain protocol name is returned.
            return ProtocolName;
        }
    }

    /// <summary>
    /// Holds CCP settings, its DAQ lists and calibration pages; the defaults are Intel byte order,
    /// no seed-and-key file, an empty optional command list, version 0x0201 and a maximum bus load
    /// of 90.0.
    /// </summary>
    public class ImportedProtocolCcp : ImportedProtocolCanBased, ICcpProtocol, IImportedProtocolCcp
    {
        bool                         bytesOnly;
        uint                         cro;
        uint                         dto;
        readonly IParamObjectList    daqLists = new ImportedParamObjectList();
        readonly IParamObjectList    calibrationPages = new ImportedParamObjectList();
        ByteOrder                    protocolByteOrder = ByteOrder.INTEL;
        bool                         resumeOn;
        string                       seedAndKeyFilename = string.Empty;
        uint                         stationID;
        bool                         useEpk;
        byte[]                       optionalCmdList = new byte[0];
        ushort                       version = 0x0201;

        public double MaxBusLoad { get; set; } = 90.0;

        public ImportedProtocolCcp()
        {
            ProtocolType = ProtocolTypes.CCP;
        }

        /// <summary>
        /// Chaining to this() sets ProtocolType to CCP before the values are copied; only the
        /// listed settings are taken over, the DAQ lists and calibration pages of the source are
        /// not copied.
        /// </summary>
        public ImportedProtocolCcp(ImportedProtocolCcp srcProto)
            : this()
        {
            // CCP-Specific
            SeedAndKeyFilename = srcProto.SeedAndKeyFilename;
            UseSeedAndKey      = srcProto.UseSeedAndKey;

            Baudrate           = srcProto.Baudrate;
            ByteOrder          = srcProto.ByteOrder;
            BytesOnly          = srcProto.BytesOnly;
            CRO                = srcProto.CRO;
            DTO                = srcProto.DTO;
            // The array reference is assigned, so both protocols share the same byte array
            // afterwards.
            OptionalCmdList    = srcProto.OptionalCmdList;
            ResumeOn           = srcProto.ResumeOn;
            StationID          = srcProto.StationID;
            UseEpk             = srcProto.UseEpk;
            AddrExtensionType  = srcProto.AddrExtensionType;
            Version = srcProto.Version;
            MaxBusLoad = srcProto.MaxBusLoad;
        }

        public string SeedAndKeyFilename
        {
            get { return seedAndKeyFilename; }
            set { seedAndKeyFilename = value; }
        }

        public bool UseSeedAndKey
        {
            get
            {
                // Seed-and-key counts as in use exactly when a non-empty filename is set.
                return !string.IsNullOrEmpty(seedAndKeyFilename);
            }
            set
            {
            }
        }

        public ByteOrder ByteOrder
        {
            get { return protocolByteOrder; }
            set { protocolByteOrder = value; }
        }

        public bool BytesOnly
        {
            get { return bytesOnly; }
            set { bytesOnly = value; }
        }

        public uint CRO
        {
            get { return cro; }
            set { cro = value; }
        }

        public IParamObjectList DaqLists
        {
            get { return daqLists;  }
        }

        public uint DTO
        {
            get { return dto; }
            set { dto = value; }
        }

        public byte[] OptionalCmdList
        {
            get { return optionalCmdList; }
            set
            {
                optionalCmdList = value;
            }
        }

        /// <summary>
        /// A new OptionalCommandList wrapper over the current byte array is built on each read.
        /// </summary>
        public OptionalCommandList OptionalCommandList
        {
            get { return new OptionalCommandList(optionalCmdList); }
        }

        public bool UseOptionalCmds
        {
            get
            {
                // True only for a non-null array with at least one byte; an empty array counts as
                // no optional commands.
                if (optionalCmdList != null && optionalCmdList.Length > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
            }
        }

        public bool ResumeOn
        {
            get { return resumeOn; }
            set { resumeOn = value; }
        }

        public uint StationID
        {
            get { return stationID; }
            set { stationID = value; }
        }

        public bool UseEpk
        {
            get { return useEpk; }
            set { useEpk = value; }
        }

        public ushort Version
        {
            get { return version; }
            set { version = value; }
        }

        public byte AddrExtensionType { get; set; }

        /// <summary>
        /// The parent is set before the list is added to, so the DAQ list already points to this
        /// protocol when it enters the list.
        /// </summary>
        public void AddDaqList(ICcpDaqList daqList)
        {
            daqList.Parent = this;
            daqLists.Add(daqList);
        }

        public void RemoveDaqList(ICcpDaqList daqList)
        {
            daqLists.Remove(daqList);
        }

        public IParamObjectList CalibrationPages
        {
            get { return calibrationPages; }
        }
        /// <summary>
        /// Adding sets the page's Parent to this protocol and removing sets it back to null.
        /// </summary>
        public void AddCalibrationPage(ICcpCalibrationPage page)
        {
            calibrationPages.Add(page);
            page.Parent = this;
        }

        public void RemoveCalibrationPage(ICcpCalibrationPage page)
        {
            calibrationPages.Remove(page);
            page.Parent = null;
        }
    }

    /// <summary>
    /// Describes a DLT protocol over TCP or UDP with its messages; the transport is fixed by the
    /// constructor flag, which the two subclasses pass as true and false.
    /// </summary>
    public class ImportedProtocolDltEthernet : ImportedProtocol, IDltProtocolEthernet
    {
        readonly IParamObjectList _messageList = new ImportedParamObjectList();

        public string EcuId { get; set; } = string.Empty;

        public ImportedProtocolDltEthernet(bool useTcp)
        {
            ProtocolType = useTcp ? ProtocolTypes.DltTcp : ProtocolTypes.DltUdp;
        }

        public DltMessageLogLevelType LogLevel { get; set; }

        public bool TraceStatus { get; set; }

        public IParamObjectList MessageList
        {
            get { return _messageList; }
        }

        /// <summary>
        /// The message's Parent is set to this protocol before it is added, so a message can find
        /// its protocol and, through it, the ECU.
        /// </summary>
        public void AddMessage(IDltMessage msgToAdd)
        {
            msgToAdd.Parent = this;
            _messageList.Add(msgToAdd);
        }

        public void RemoveMessage(IDltMessage message)
        {
            _messageList.Remove(message);
        }

        public uint Ip4Address { get; set; }

        public ushort PortNumber { get; set; }

        public bool ProtocolMixed { get; set; }

        public bool EcuIdMixed { get; set; }

        public bool LogLevelMixed { get; set; }

        public bool TraceStatusMixed { get; set; }

        public bool Ip4AddressMixed { get; set; }

        public bool PortNumberMixed { get; set; }

        /// <summary>
        /// Raises each Mixed flag when this protocol and the one given differ in that field; flags
        /// are never cleared here, so calling it against every protocol in a set leaves a flag true
        /// if any pair differed.
        /// </summary>
        public virtual void CompareProtocols(ImportedProtocolDltEthernet proto)
        {
            // A null partner is treated as a difference in every field.
            if (proto == null)
            {
                ProtocolMixed = true;
                EcuIdMixed = true;
                LogLevelMixed = true;
                TraceStatusMixed = true;
                Ip4AddressMixed = true;
                PortNumberMixed = true;
                return;
            }

            if (EcuIdMixed == false && (EcuId != proto.EcuId))
            {
                EcuIdMixed = true;
            }

            if (LogLevelMixed == false && (LogLevel != proto.LogLevel))
            {
                LogLevelMixed = true;
            }

            if (TraceStatusMixed == false && (TraceStatus != proto.TraceStatus))
            {
                TraceStatusMixed = true;
            }

            if (Ip4AddressMixed == false && (Ip4Address != proto.Ip4Address))
            {
                Ip4AddressMixed = true;
            }

            if (PortNumberMixed == false && (PortNumber != proto.PortNumber))
            {
                PortNumberMixed = true;
            }


            // Protocols count as mixed when either one is not under an ImportedEcu or their ECUs
            // have different keys; the field checks above have already run when this returns
            // early.
            if (ProtocolMixed == false)
            {
                var ecu1 = Parent as ImportedEcu;
                var ecu2 = proto.Parent as ImportedEcu;
                if (ecu1 == null || ecu2 == null)
                {
                    ProtocolMixed = true;
                    return;
                }
                if (ecu1.EcuKey.Equals(ecu2.EcuKey) == false)
                {
                    ProtocolMixed = true;
                }
            }
        }
    }

    public class ImportedProtocolDltTcp : ImportedProtocolDltEthernet, IDltProtocolTcp
    {
        public ImportedProtocolDltTcp() : base(true)
        {
        }
    }

    public class ImportedProtocolDltUdp : ImportedProtocolDltEthernet, IDltProtocolUdp
    {

        public ImportedProtocolDltUdp() : base(false)
        {
        }
    }

    /// <summary>
    /// Represents one DLT message: its header fields, its signal-size definitions, and signals held
    /// either directly or through child PDUs.
    /// </summary>
    public class ImportedDltMessage : SignalList, IDltMessage
    {
        readonly IDltSignalSizeDefinitions _sigSizeDef = new ImportedDltSignalSizeDefinitions();

        public IDltSignalSizeDefinitions SignalSizeDefinitions
        {
            get { return _sigSizeDef; }
        }

        public ImportedDltMessage()
        {
        }

        public override ISignalArray GetActiveSignalList()
        {
            return base.GetActiveSignalList();
        }

        /// <summary>
        /// When the message has child PDUs, the result is a new array made of every child's signals
        /// in child order and the message's own signals are left out; with no children the
        /// message's own list is returned.
        /// </summary>
        public override ISignalArray GetSignalList()
        {
            var sigList = base.GetSignalList();
            // Get all signals from plugin pdu's
            if (GetChildCount() > 0)
            {
                sigList = new SignalArray();
                foreach (IPdu item in GetChildList())
                {
                    var list = item.GetSignalList();
                    sigList.AddRange(list);
                }
            }
            return sigList;
        }

        public byte MessageInfo { get; set; }

        public byte NumberOfArguments { get; set; }

        public uint ApplicationId { get; set; }

        public uint ContextId { get; set; }

        public uint MessageId { get; set; }

        public uint Length { get; set; }

        /// <summary>
        /// The signal's Parent is set before it is added.
        /// </summary>
        public void AddSignal(IDltSignal sig)
        {
            sig.Parent = this;
            // The message's own list is used, so the signal is kept even when child PDUs exist.
            base.GetSignalList().Add(sig);
        }

        public void RemoveSignal(IDltSignal sig)
        {
            // Like AddSignal, removal uses the message's own list.
            base.GetSignalList().Remove(sig);
        }

        public string SourceFileName { get; set; }

        public ulong LineNumber { get; set; }

        public string MessageTypeString
        {
            get
            {
                return MessageType.GetDltMessageTypeName();
            }
        }

        public string MessageInfoString
        {
            get
            {
                // The meaning of the info nibble depends on the message type, so it is cast to the
                // matching level or control enum; other types show the number itself.
                switch (MessageType)
                {
                    case DltMessageType.Log:
                        return ((DltMessageLogLevelType)MessageTypeInfo).GetLogLevelName();
                    case DltMessageType.AppTrace:
                        return ((DltMessageTraceLevelType)MessageTypeInfo).GetDltMessageTraceLevelName();
                    case DltMessageType.NetworkTrace:
                        return ((DltMessageNetworkTraceLevelType)MessageTypeInfo).GetDltMessageNetworkTraceLevelName();
                    case DltMessageType.Control:
                        return ((DltMessageControlType)MessageTypeInfo).GetDltMessageControlTypeName();
                    default:
                        return MessageTypeInfo.ToString();
                }
            }
        }

        public string ApplicationIdString
        {
            get
            {
                return UInt32ToString(ApplicationId);
            }
        }

        public string ContextIdString
        {
            get
            {
                return UInt32ToString(ContextId);
            }
        }

        /// <summary>
        /// Bit 0 of MessageInfo marks a verbose message.
        /// </summary>
        bool IsVerboseMessage
        {
            get { return ((MessageInfo & 0x01) != 0); }
        }

        DltMessageType MessageType
        {
            // Bits 1 to 3 hold the message type; for example MessageInfo 0x41 gives type 0.
            get { return (DltMessageType)((MessageInfo >> 1) & 0x07); }
        }

        int MessageTypeInfo
        {
            // Bits 4 to 7 hold the type-specific info; for MessageInfo 0x41 this is 4.
            get { return (MessageInfo >> 4) & 0x0F; }
        }

        /// <summary>
        /// Turns a four-byte identifier into text, most significant byte first, stopping at the
        /// first zero byte; zero gives an empty string.
        /// </summary>
        static string UInt32ToString(uint value)
        {
            if (value == 0)
            {
                return string.Empty;
            }
            var enc = new ASCIIEncoding();
            var bv = new byte[4];
            // Bytes are taken from the high end so the first character comes from the top byte;
            // bytes 0x41, 0x42, 0x43, 0x00 give a three-character string.
            bv[0] = (byte)((value >> 24) & 0xFF);
            bv[1] = (byte)((value >> 16) & 0xFF);
            bv[2] = (byte)((value >> 8) & 0xFF);
            bv[3] = (byte)(value & 0xFF);
            var len = 0;
            for (var i = 0; i < 4; i++)
            {
                // A zero byte ends the text, so a value whose top byte is zero gives an empty
                // string even if lower bytes are set.
                if (bv[i] == 0)
                {
                    break;
                }
                len++;
            }
            return enc.GetString(bv, 0, len);
        }


        public bool NameMixed { get; set; }

        public bool MessageTypeMixed { get; set; }

        public bool MessageTypeInfoMixed { get; set; }

        public bool NumberOfArgumentsMixed { get; set; }

        public bool ApplicationIdMixed { get; set; }

        public bool ContextIdMixed { get; set; }

        public bool MessageIdMixed { get; set; }

        public bool SourceFileNameMixed { get; set; }

        public bool LineNumberMixed { get; set; }

        public bool LengthMixed { get; set; }

        /// <summary>
        /// Works like CompareProtocols: a null message marks every field as mixed, and each flag
        /// once raised stays raised.
        /// </summary>
        public void CompareMessages(ImportedDltMessage message)
        {
            if (message == null)
            {
                NameMixed = true;
                MessageTypeMixed = true;
                MessageTypeInfoMixed = true;
                NumberOfArgumentsMixed = true;
                ApplicationIdMixed = true;
                ContextIdMixed = true;
                MessageIdMixed = true;
                LengthMixed = true;
                SourceFileNameMixed = true;
                LineNumberMixed = true;
                return;
            }

            if (NameMixed == false && (Name != message.Name))
            {
                NameMixed = true;
            }

            // The type and its info are compared through the derived properties, so messages whose
            // MessageInfo differs only in the verbose bit are not marked as mixed here.
            if (MessageTypeMixed == false && (MessageType != message.MessageType))
            {
                MessageTypeMixed = true;
            }
            if (MessageTypeInfoMixed == false && (MessageTypeInfo != message.MessageTypeInfo))
            {
                MessageTypeInfoMixed = true;
            }

            if (NumberOfArgumentsMixed == false && (NumberOfArguments != message.NumberOfArguments))
            {
                NumberOfArgumentsMixed = true;
            }

            if (ApplicationIdMixed == false && (ApplicationId != message.ApplicationId))
            {
                ApplicationIdMixed = true;
            }
            if (ContextIdMixed == false && (ContextId != message.ContextId))
            {
                ContextIdMixed = true;
            }
            if (MessageIdMixed == false && (MessageId != message.MessageId))
            {
                MessageIdMixed = true;
            }

            if (LengthMixed == false && (Length != message.Length))
            {
                LengthMixed = true;
            }

            if (SourceFileNameMixed == false && (SourceFileName != message.SourceFileName))
            {
                SourceFileNameMixed = true;
            }

            if (LineNumberMixed == false && (LineNumber != message.LineNumber))
            {
                LineNumberMixed = true;
            }
        }
    }

    /// <summary>
    /// Keeps the size definitions of a DLT message in insertion order; entries are made only
    /// through CreateNewEntry or AddEntryClone, so each one is an ImportedDltSignalSizeDefinition.
    /// </summary>
    public class ImportedDltSignalSizeDefinitions : IDltSignalSizeDefinitions
    {
        readonly List<IDltSignalSizeDefinition> _signalDefinitions = new List<IDltSignalSizeDefinition>();

        public IDltSignalSizeDefinition CreateNewEntry()
        {
            var entry = new ImportedDltSignalSizeDefinition();
            _signalDefinitions.Add(entry);
            return entry;
        }

        /// <summary>
        /// Adds a new entry holding a copy of the source's values, so later changes to the source
        /// do not reach it.
        /// </summary>
        public IDltSignalSizeDefinition AddEntryClone(IDltSignalSizeDefinition source)
        {
            var entry = new ImportedDltSignalSizeDefinition(source);
            _signalDefinitions.Add(entry);
            return entry;
        }

        public void Clear()
        {
            _signalDefinitions.Clear();
        }

        public int GetEntryCount()
        {
            return _signalDefinitions.Count;
        }

        public IDltSignalSizeDefinition GetEntry(int index)
        {
            // The list index rules apply: an index outside 0 to GetEntryCount() - 1 throws
            // ArgumentOutOfRangeException.
            return (ImportedDltSignalSizeDefinition)_signalDefinitions[index];
        }
    }

    public class ImportedDltSignalSizeDefinition : IDltSignalSizeDefinition
    {
        public ImportedDltSignalSizeDefinition()
        {
        }

        /// <summary>
        /// Copies the bit count and each string-related setting from the source.
        /// </summary>
        public ImportedDltSignalSizeDefinition(IDltSignalSizeDefinition source)
        {
            BitCount = source.BitCount;

            PrefixedLengthBits = source.PrefixedLengthBits;
            StringEncoding = source.StringEncoding;
            StringLengthInfo = source.StringLengthInfo;
            StringMaxLength = source.StringMaxLength;
            StringMinLength = source.StringMinLength;
            StringTermination = source.StringTermination;
        }

        #region IVariableSizedSignalDefinition Members

        public int PrefixedLengthBits { get; set; }

        public StringTerminationType StringTermination { get; set; }

        public StringEncodingType StringEncoding { get; set; }

        public StringLengthInfoType StringLengthInfo { get; set; }

        public uint StringMinLength { get; set; }

        public uint StringMaxLength { get; set; }

        #endregion

        public int BitCount { get; set; }
    }
}
