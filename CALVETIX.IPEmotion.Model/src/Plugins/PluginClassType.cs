/*
 * Identifies the kind of plugin class by a 16-bit number. Every entry has an explicit value and
 * the values are not in sequence, so reordering the entries changes nothing, but editing a number
 * changes the value that every use of that name compiles to. Most variant entries repeat the low
 * byte of a plainly named base entry and differ in the higher byte, for example MalConnectorCan
 * 0x0115 and MalConnector 0x0015.
 */
namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Plugin class type.
    /// </summary>
    public enum PluginClassType : ushort
    {
        /// <summary>
        /// Zero is default(PluginClassType), so an unset field or a zeroed ushort reads as Invalid.
        /// </summary>
        Invalid = 0,
        MalDescription = 0x0001,
        /// <summary>
        /// The Light, Standard and Professional variants share low byte 0x01 with MalDescription
        /// and differ only in the top byte (0x2001, 0x4001, 0x8001).
        /// </summary>
        MalDescriptionLight = 0x2001,
        MalDescriptionStandard = 0x4001,
        MalDescriptionProfessional = 0x8001,
        MalUiTab = 0x0101,
        MalConfiguration = 0x0002, // for Ui Plugins this type is currently not supported
        MalSystem = 0x0010, // for Ui Plugins this type is currently not supported
        MalSystemAcquisition = 0x0110,
        MalSystemLogger = 0x0210,
        MalSlot = 0x0011,   // for Ui Plugins this type is currently not supported
        MalDevice = 0x0014,
        MalConnector = 0x0015,
        MalConnectorCan = 0x0115,
        /// <summary>
        /// This equals MalConnectorCan 0x0115 plus 0x1000, so it keeps the connector low byte 0x15.
        /// </summary>
        MalConnectorCanFd = 0x1115,
        MalConnectorLin = 0x0215,
        MalConnectorKLine = 0x0315,
        MalConnectorEth = 0x0415,
        MalConnectorFlexRay = 0x0515,
        MalService = 0x0020,
        MalServiceXcpOnEthernet = 0x0120,
        MalServiceXcpOnEthernetDisplay = 0x1120,
        MalModule = 0x0021,
        MalFeature = 0x0022,
        MalDaqList = 0x0023,
        MalDaqListCcp = 0x0323,
        MalDaqListXcp = 0x0423,
        MalDaqListXcpCan = 0x1423,
        MalDaqListXcpPredefined = 0x2423,
        MalOdt = 0x0024,
        MalOdtEntry = 0x0025,
        /// <summary>
        /// The two calibration entries share low byte 0x26, and no base entry here uses that byte.
        /// </summary>
        MalCalibrationCcp = 0x0126,
        MalCalibrationXcp = 0x0226,
        MalTransmissionClassGmLan = 0x0127,
        MalPacket = 0x0030,
        MalSignal = 0x0031,
        MalSignalCanDb = 0x0131,
        MalSignalKwpOnCan = 0x0231,
        MalSignalCcp = 0x0331,
        MalSignalXcp = 0x0431,
        MalSignalXcpFx = 0x1431,
        MalSignalUds = 0x0531,
        MalSignalFlexRay = 0x0631,
        MalSignalJ1939 = 0x0731,
        MalSignalJ1939DiagnosticStatus = 0x1731,
        MalSignalJ1939DiagnosticFmi = 0x2731,
        MalSignalJ1939DiagnosticOc = 0x3731,
        MalSignalGmLan = 0x0831,
        MalChannelLinkContainer = 0x0040,
        MalChannelLink = 0x0041,
        MalEcuConfiguration = 0x0050,
        MalEcu = 0x0051,
        MalProtocol = 0x0052,
        MalProtocolFreerunning = 0x0152,
        MalProtocolKwpOnCan = 0x0252,
        MalProtocolCcp = 0x0352,
        MalProtocolLin = 0x0452,
        MalProtocolXcp = 0x0552,
        MalProtocolXcpCan = 0x1552,
        MalProtocolXcpUdp = 0x2552,
        MalProtocolXcpFlexRay = 0x3552,
        MalProtocolXcpTcp = 0x4552,
        MalProtocolXcpTcpFx = 0x5552,
        MalProtocolUds = 0x0652,
        MalProtocolFlexRay = 0x0752,
        MalProtocolJ1939 = 0x0852,
        MalProtocolGmLan = 0x0952,
        MalMessageListCanDb = 0x0053,
        MalMessage = 0x0054,
        MalMessageCanDb = 0x0154,
        MalMessageCanDbMasked = 0x1154,
        MalFrameFlexRay = 0x0254,
        MalMessageJ1939 = 0x0354,
        MalMessageJ1939Diagnostic = 0x1354,
        MalDiagnosticUnit = 0x0055,
        MalDiagnosticJobSequence = 0x0056,
        MalDiagnosticJob = 0x0057,
        MalDiagnosticJobParameter = 0x0058,
        MalProjectSettings = 0x0060,
        MalProjectParameter = 0x0061
    }

}
