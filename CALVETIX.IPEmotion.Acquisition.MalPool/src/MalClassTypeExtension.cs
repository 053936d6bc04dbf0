/*
 * Maps each MalClassType to one of six category captions taken from the assembly resources and
 * supplies the full caption list plus a matching-length list of image numbers. GetCategoryName is
 * a pure switch with no shared state, and every value it returns is one of the six strings that
 * GetCategoryNames lists. A caller can therefore look up a class type's caption and find its
 * position in the caption array by string comparison. Both list methods build a new array on every
 * call.
 */
using System;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Provides additional methods for MalClassType elements.
    /// </summary>
    static public class MalClassTypeExtension
    {
        /// <summary>
        /// Chooses a category by grouping enum members: system kinds, the device, connectors,
        /// communication objects (protocols, messages, DAQ lists, ECUs, diagnostic jobs) and
        /// signals or packets each fall through to one shared return.
        /// </summary>
        static public string GetCategoryName(MalClassType classType)
        {
            // A class type with no case here, including any member added to MalClassType later,
            // reaches the default branch and is reported as OTHER.
            switch (classType)
            {
                case MalClassType.MalSystem: return Resources.SYSTEM;
                // The logger and acquisition variants share the SYSTEM caption with MalSystem
                // itself.
                case MalClassType.MalSystemLogger:
                case MalClassType.MalSystemAcquisition:
                    return Resources.SYSTEM;
                case MalClassType.MalDevice: return Resources.DEVICE;
                case MalClassType.MalConnector: return Resources.CONNECTOR;
                // Every bus-specific connector, such as CAN or LIN, is shown under the same
                // CONNECTOR caption as the generic connector.
                case MalClassType.MalConnectorCan:
                case MalClassType.MalConnectorCanFd:
                case MalClassType.MalConnectorEth:
                case MalClassType.MalConnectorFlexRay:
                case MalClassType.MalConnectorKLine:
                case MalClassType.MalConnectorLin:
                    return Resources.CONNECTOR;
                // These slot, module, feature, link, project and XCP-on-Ethernet service types are
                // named explicitly but return OTHER, the same result as the default branch.
                case MalClassType.MalSlot:
                case MalClassType.MalService:
                case MalClassType.MalModule:
                case MalClassType.MalFeature:

                case MalClassType.MalChannelLinkContainer:
                case MalClassType.MalChannelLink:

                case MalClassType.MalProjectSettings:
                case MalClassType.MalProjectParameter:

                case MalClassType.MalServiceXcpOnEthernet:
                case MalClassType.MalServiceXcpOnEthernetDisplay:
                    return Resources.OTHER;
                // The blank lines separate groups that still fall through together, so all of
                // these members up to MalMessageCanDb return COMMUNICATION.
                case MalClassType.MalDaqList:
                case MalClassType.MalOdt:
                case MalClassType.MalOdtEntry:

                case MalClassType.MalEcuConfiguration:
                case MalClassType.MalEcu:
                case MalClassType.MalProtocol:
                case MalClassType.MalMessageListCanDb:
                case MalClassType.MalMessage:

                case MalClassType.MalDiagnosticUnit:
                case MalClassType.MalDiagnosticJobSequence:
                case MalClassType.MalDiagnosticJob:
                case MalClassType.MalDiagnosticJobParameter:

                case MalClassType.MalCalibrationCcp:
                case MalClassType.MalCalibrationXcp:
                case MalClassType.MalTransmissionClassGmLan:


                case MalClassType.MalProtocolKwpOnCan:
                case MalClassType.MalFrameFlexRay:
                case MalClassType.MalDaqListCcp:
                case MalClassType.MalProtocolCcp:
                case MalClassType.MalMessageJ1939:
                case MalClassType.MalProtocolXcp:
                case MalClassType.MalDaqListXcp:
                case MalClassType.MalProtocolUds:
                case MalClassType.MalProtocolFlexRay:
                case MalClassType.MalProtocolJ1939:
                case MalClassType.MalProtocolGmLan:
                case MalClassType.MalMessageCanDbMasked:
                case MalClassType.MalMessageJ1939Diagnostic:
                case MalClassType.MalDaqListXcpCan:
                case MalClassType.MalProtocolXcpCan:
                case MalClassType.MalDaqListXcpPredefined:
                case MalClassType.MalProtocolXcpUdp:
                case MalClassType.MalProtocolXcpFlexRay:
                case MalClassType.MalProtocolXcpTcp:
                case MalClassType.MalProtocolXcpTcpFx:
                case MalClassType.MalProtocolFreerunning:
                case MalClassType.MalProtocolLin:
                case MalClassType.MalMessageCanDb: return Resources.COMMUNICATION;
                // Packets and every protocol-specific signal type, including the J1939 diagnostic
                // status, FMI and OC signals, are grouped as CHANNEL.
                case MalClassType.MalPacket:
                case MalClassType.MalSignal:
                case MalClassType.MalSignalCanDb:
                case MalClassType.MalSignalKwpOnCan:
                case MalClassType.MalSignalCcp:
                case MalClassType.MalSignalUds:
                case MalClassType.MalSignalFlexRay:
                case MalClassType.MalSignalJ1939:
                case MalClassType.MalSignalGmLan:
                case MalClassType.MalSignalXcp:
                case MalClassType.MalSignalXcpFx:
                case MalClassType.MalSignalJ1939DiagnosticStatus:
                case MalClassType.MalSignalJ1939DiagnosticFmi:
                case MalClassType.MalSignalJ1939DiagnosticOc:
                    return Resources.CHANNEL;
                default:
                    return Resources.OTHER;
            }
        }

        /// <summary>
        /// Lists the six captions in a fixed order; each value GetCategoryName can return appears
        /// here exactly once.
        /// </summary>
        static public string[] GetCategoryNames()
        {
            return new String[] {Resources.SYSTEM, 
                                 Resources.DEVICE, 
                                 Resources.CONNECTOR, 
                                 Resources.COMMUNICATION, 
                                 Resources.CHANNEL, 
                                 Resources.OTHER};
        }

        /// <summary>
        /// Returns six numbers, the same count as GetCategoryNames, in a new array on each call.
        /// </summary>
        static public int[] GetCategoryImages()
        {
            return new int[] {1, 3, 4, 13, 10, 23};
        }
    }
}
