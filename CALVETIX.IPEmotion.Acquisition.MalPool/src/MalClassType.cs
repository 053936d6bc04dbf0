/*
 * Assigns each MAL class a fixed 16-bit code. A base class takes a code in the low byte, and each
 * variant ORs flag bits on top of its base. Bits 8 to 11 pick a family member, and bits 12 to 15
 * add a further refinement, often to another variant. Because every member written with OR builds
 * on its base, it keeps that base's low byte.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Type safeguard class for mal classes.
    /// This type is serialized in the binary format. Its values are hard coded. Do not change!
    /// </summary>
    public enum MalClassType : ushort
    {
        Invalid = 0,
        MalDescription = 0x0001,
            /// <summary>
            /// Edition variants each set one high bit, giving Light 0x2001, Standard 0x4001 and
            /// Professional 0x8001. MalUiTab sets bit 8 instead, giving 0x0101.
            /// </summary>
            MalDescriptionLight = MalDescription | (1 << 13),
            MalDescriptionStandard = MalDescription | (1 << 14),
            MalDescriptionProfessional = MalDescription | (1 << 15),
            MalUiTab = 0x0100 | MalDescription,
        MalConfiguration = 0x0002,
        MalSystem = 0x0010,
            /// <summary>
            /// Acquisition is 0x0010 | 0x0100 = 0x0110, and Logger is 0x0210.
            /// </summary>
            MalSystemAcquisition = MalSystem | (1 << 8),
            MalSystemLogger = MalSystem | (1 << 9),
        MalSlot = 0x0011,
        MalDevice = 0x0014,
        MalConnector = 0x0015,
            MalConnectorCan = MalConnector | (1 << 8),
            /// <summary>
            /// Built from MalConnectorCan, so it equals 0x0115 | 0x1000 = 0x1115, and changing the
            /// CAN value would move this one too.
            /// </summary>
            MalConnectorCanFd = MalConnectorCan | (1 << 12),
            MalConnectorLin = MalConnector | (1 << 9),
            MalConnectorKLine = MalConnector | (1 << 9) | (1 << 8),
            MalConnectorEth = MalConnector | (1 << 10),
            MalConnectorFlexRay = MalConnector | (1 << 10) | (1 << 8),
        MalService = 0x0020,
            MalServiceXcpOnEthernet = MalService | (1 << 8),
            MalServiceXcpOnEthernetDisplay = MalServiceXcpOnEthernet | (1 << 12),
        MalModule = 0x0021,
        MalFeature = 0x0022,
        MalDaqList = 0x0023,
            /// <summary>
            /// CCP sets bits 8 and 9 (0x0323). The XCP list uses bit 10 (0x0423), and its CAN and
            /// predefined forms add bit 12 or 13, giving 0x1423 and 0x2423.
            /// </summary>
            MalDaqListCcp = MalDaqList | (1 << 9) | (1 << 8),
            MalDaqListXcp = MalDaqList | (1 << 10),
            MalDaqListXcpCan = MalDaqListXcp | (1 << 12),
            MalDaqListXcpPredefined = MalDaqListXcp | (1 << 13),
        MalOdt = 0x0024,
        MalOdtEntry = 0x0025,
        /// <summary>
        /// Written as literals, the two calibration codes differ only in bits 8 and 9 over a low
        /// byte of 0x26.
        /// </summary>
        MalCalibrationCcp = 0x0126,
        MalCalibrationXcp = 0x0226,
        MalTransmissionClassGmLan = 0x0127,
        MalPacket = 0x0030,
        MalSignal = 0x0031,
            MalSignalCanDb = MalSignal | (1 << 8),
            MalSignalKwpOnCan = MalSignal | (1 << 9),
            MalSignalCcp = MalSignal | (1 << 9) | (1 << 8),
            MalSignalXcp = MalSignal | (1 << 10),
            MalSignalXcpFx = MalSignalXcp | (1 << 12),
            MalSignalUds = MalSignal | (1 << 10) | (1 << 8),
            MalSignalFlexRay = MalSignal | (1 << 10) | (1 << 9),
            MalSignalJ1939 = MalSignal | (1 << 10) | (1 << 9) | (1 << 8),
            /// <summary>
            /// These extend the J1939 signal 0x0731: status adds bit 12 (0x1731), FMI adds bit 13
            /// (0x2731) and OC adds both (0x3731).
            /// </summary>
            MalSignalJ1939DiagnosticStatus = MalSignalJ1939 | (1 << 12),
            MalSignalJ1939DiagnosticFmi = MalSignalJ1939 | (1 << 13),
            MalSignalJ1939DiagnosticOc = MalSignalJ1939 | (1 << 13) | (1 << 12),
            MalSignalGmLan = MalSignal | (1 << 11),
        MalChannelLinkContainer = 0x0040,
        MalChannelLink = 0x0041,
        MalEcuConfiguration = 0x0050,
        MalEcu = 0x0051,
        MalProtocol = 0x0052,
            MalProtocolFreerunning = MalProtocol | (1 << 8),
            MalProtocolKwpOnCan = MalProtocol | (1 << 9),
            MalProtocolCcp = MalProtocol | (1 << 9) | (1 << 8),
            MalProtocolLin = MalProtocol | (1 << 10),
            MalProtocolXcp = MalProtocol | (1 << 10) | (1 << 8),
            /// <summary>
            /// XCP transports extend 0x0552: CAN adds bit 12 (0x1552), UDP bit 13 (0x2552), FlexRay
            /// both (0x3552), TCP bit 14 (0x4552), TCP Fx bits 14 and 12 (0x5552).
            /// </summary>
            MalProtocolXcpCan = MalProtocolXcp | (1 << 12),
            MalProtocolXcpUdp = MalProtocolXcp | (1 << 13),
            MalProtocolXcpFlexRay = MalProtocolXcp | (1 << 13) | (1 << 12),
            MalProtocolXcpTcp = MalProtocolXcp | (1 << 14),
            MalProtocolXcpTcpFx = MalProtocolXcp | (1 << 14) | (1 << 12),
            MalProtocolUds = MalProtocol | (1 << 10) | (1 << 9),
            MalProtocolFlexRay = MalProtocol | (1 << 10) | (1 << 9) | (1 << 8),
            MalProtocolJ1939 = MalProtocol | (1 << 11),
            MalProtocolGmLan = MalProtocol | (1 << 11) | (1 << 8),
        MalMessageListCanDb = 0x0053,
        MalMessage = 0x0054,
            MalMessageCanDb = MalMessage | (1 << 8),
            MalMessageCanDbMasked = MalMessageCanDb | (1 << 12),
            MalFrameFlexRay = MalMessage | (1 << 9),
            MalMessageJ1939 = MalMessage | (1 << 9) | (1 << 8),
            MalMessageJ1939Diagnostic = MalMessageJ1939 | (1 << 12),
        MalDiagnosticUnit = 0x0055,
        MalDiagnosticJobSequence = 0x0056,
        MalDiagnosticJob = 0x0057,
        MalDiagnosticJobParameter = 0x0058,

        MalProjectSettings = 0x0060,
        MalProjectParameter = 0x0061,

        // Template classes named by the acquisition model (bus systems, plug-in groups).
        MAL_SETUP = 0x0070,
        /// <summary>
        /// These follow MAL_SETUP one step at a time up to 0x0082, with no variant bits set.
        /// </summary>
        MAL_SETUP_LIST = 0x0071,
        SIG_CHARACTERISTIC = 0x0072,
        DAQ_MONITOR = 0x0073,
        DEVICE_EXT_MONITOR = 0x0074,
        FLX_CCP = 0x0075,
        FIBEX_EXT_DAQ = 0x0076,
        OSEKNM_MONITORING = 0x0077,
        OSEKNM_SIGNAL = 0x0078,
        MAL_SUBSYSTEM = 0x0079,
        STARTABLE_CAN = 0x007A,
        STARTABLE_CAN_FD = 0x007B,
        CONNECTION_ETHERNET = 0x007C,
        Sensor = 0x007D,
        MeasurementArea = 0x007E,
        PlugInHost = 0x007F,
        MalNodeList = 0x0080,
        Mcd7_MeasuredSignal = 0x0081,
        MalProtocolNetxray = 0x0082,
    }
}
