using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Defines a synchronizing protocol for protocol XCP On CAN FD.
    /// </summary>
    public class SynchronizingProtocolXcpOnCanFd : SynchronizingProtocolXcpOnCan
    {
        /// <summary>
        /// Property name for transfer baudrate.
        /// </summary>
        private const string PROPERTY_FD_TRANSFER_BAUDRATE = "FdTransferBaudrate";
        /// <summary>
        /// Property name for maximum DLC, for CAN FD implementations only.
        /// </summary>
        private const string PROPERTY_FD_MAX_DLC = "FdMaxDlc";
        /// <summary>
        /// Property name for maximum DLC is required.
        /// </summary>
        private const string PROPERTY_FD_MAX_DLC_REQUIRED = "FdMaxDlcRequired";
        /// <summary>
        /// Property name for number of time quanta per bit, CAN FD only.
        /// </summary>
        private const string PROPERTY_FD_BTL_CYCLES = "FdBtlCycles";
        /// <summary>
        /// Property name for requested sample point in the receiver as a percentage value, e.g. 75 specifies a sample point of 75 percent.
        /// </summary>
        private const string PROPERTY_FD_RECEIVER_SAMPLE_POINT = "FdReceiverSamplePoint";
        /// <summary>
        /// Property name for resynchronization jump width, CAN FD only.
        /// </summary>
        private const string PROPERTY_FD_SJW = "FdSjw";
        /// <summary>
        /// Property name for sync edge, CAN FD only.
        /// </summary>
        private const string PROPERTY_FD_SYNC_EDGE = "FdSyncEdge";
        /// <summary>
        /// Property name sender sample point.
        /// </summary>
        private const string PROPERTY_FD_SENDER_SAMPLE_POINT = "FdSenderSamplePoint";
        /// <summary>
        /// Property name transceiver delay compensation.
        /// </summary>
        private const string PROPERTY_FD_TRANSCEIVER_DELAY_COMPENSATION = "FdTransceiverDelayCompensation";

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingProtocolXcpOnCanFd"/> class.
        /// </summary>
        /// <param name="ecu">The related ECU.</param>
        /// <param name="protocol">The XCP protocol to import.</param>
        /// <param name="oldProtocol">The existing XCP protocol.</param>
        /// <param name="missingSignalHandling">The handling of missing signals.</param>
        public SynchronizingProtocolXcpOnCanFd(SynchronizingEcu ecu, IXcpProtocol protocol, IXcpProtocol oldProtocol, Shared.Types.MissingSignalHandling missingSignalHandling)
            : base(ecu, protocol, oldProtocol, ImporterObjectType.PROTOCOL_XCPonCANfd, Resources.PROPERTY_GRID_CAPTION_PROTOCOL_XCP_CAN_FD, missingSignalHandling)
        {
        }

        /// <summary>
        /// Initializes the supported sample rates from the IECU object (ConnectionConfigurationConnector).
        /// </summary>
        protected override void InitSampleRates(SynchronizingEcu ecu)
        {
            // The CAN FD sample rate list is used instead of the plain CAN one set by the base
            // class.
            this.supportedSampleRates = ecu.Connector.GetSupportedSampleRates(Shared.Types.ProtocolTypes.XCPonCANFD);
        }

        /// <summary>
        /// Gets the list of supported properties.
        /// </summary>
        /// <value>
        /// The list of supported properties.
        /// </value>
        protected override List<string> SupportedProperties
        {
            get
            {
                // The base getter already returns a fresh list, so appending to it in place does
                // not alter any shared state.
                List<string> properties = base.SupportedProperties;
                // The FD names are added after the plain CAN names. With 5 CAN names and 9 FD
                // names, the FD part adds 14 entries after the base XCP names.
                foreach (string s in supportedProperties)
                {
                    properties.Add(s);
                }

                return properties;
            }
        }

        /// <summary>
        /// Resets the specified importer property to its original value.
        /// </summary>
        /// <param name="prop">The property to be reset.</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            // FD names are handled here. All other names, including the plain CAN ones such as
            // BaudRate, are passed to the CAN base class for reset.
            switch (prop.Property)
            {
                // The cast to IXcpProtocolCanFd throws if the importer object's transport layer is
                // not CAN FD. Entries with this name are only created when the FD cast below
                // succeeded.
                case PROPERTY_FD_TRANSFER_BAUDRATE:
                    ((IXcpProtocolCanFd)((IXcpProtocol)prop.ImporterObject).TransportLayer).FdTransferBaudrate = (uint)prop.OldValue;
                    break;
                // Byte-sized values are unboxed as byte and must stay byte in the FD comparisons.
                // A boxed int here would make the reset throw.
                case PROPERTY_FD_MAX_DLC:
                    ((IXcpProtocolCanFd)((IXcpProtocol)prop.ImporterObject).TransportLayer).FdMaxDlc = (byte)prop.OldValue;
                    break;
                case PROPERTY_FD_MAX_DLC_REQUIRED:
                    ((IXcpProtocolCanFd)((IXcpProtocol)prop.ImporterObject).TransportLayer).FdMaxDlcRequired = (bool)prop.OldValue;
                    break;
                case PROPERTY_FD_BTL_CYCLES:
                    ((IXcpProtocolCanFd)((IXcpProtocol)prop.ImporterObject).TransportLayer).FdBtlCycles = (byte)prop.OldValue;
                    break;
                case PROPERTY_FD_RECEIVER_SAMPLE_POINT:
                    ((IXcpProtocolCanFd)((IXcpProtocol)prop.ImporterObject).TransportLayer).FdReceiverSamplePoint = (byte)prop.OldValue;
                    break;
                case PROPERTY_FD_SJW:
                    ((IXcpProtocolCanFd)((IXcpProtocol)prop.ImporterObject).TransportLayer).FdSjw = (byte)prop.OldValue;
                    break;
                case PROPERTY_FD_SYNC_EDGE:
                    ((IXcpProtocolCanFd)((IXcpProtocol)prop.ImporterObject).TransportLayer).FdSyncEdge = (byte)prop.OldValue;
                    break;
                case PROPERTY_FD_SENDER_SAMPLE_POINT:
                    ((IXcpProtocolCanFd)((IXcpProtocol)prop.ImporterObject).TransportLayer).FdSenderSamplePoint = (byte)prop.OldValue;
                    break;
                // The delay compensation flag is unboxed as bool, which matches the type passed to
                // CompareProperty.
                case PROPERTY_FD_TRANSCEIVER_DELAY_COMPENSATION:
                    ((IXcpProtocolCanFd)((IXcpProtocol)prop.ImporterObject).TransportLayer).FdTransceiverDelayCompensation = (bool)prop.OldValue;
                    break;
                default:
                    base.ResetProperty(prop);
                    break;
            }
        }

        /// <summary>
        /// Tests the transport layer properties.
        /// </summary>
        /// <param name="protocol">The XCP protocol to import.</param>
        /// <param name="oldProtocol">The existing XCP protocol.</param>
        protected override void TestTransportLayerProperties(IXcpProtocol protocol, IXcpProtocol oldProtocol)
        {
            // Only a CAN FD transport layer is compared here. A plain CAN layer yields null, so
            // neither the CAN nor the FD values are listed.
            IXcpProtocolCanFd protocolCanFD = protocol.TransportLayer as IXcpProtocolCanFd;
            if (protocolCanFD != null)
            {
                // The same converted value is passed to both the CAN and the FD comparisons.
                IXcpProtocolCanFd oldProtocolCanFD = oldProtocol as IXcpProtocolCanFd;
                // The shared CAN comparisons run first, so the review list shows the CAN values,
                // such as baud rate and identifiers, before the FD-only values.
                TestTransportLayerProperties(protocolCanFD, oldProtocolCanFD);
                // Covers the FD-only values. Unlike the CAN baud rate check, there is no zero
                // check on the FD transfer rate, so it is compared even when it is 0.
                TestTransportLayerPropertiesFd(protocolCanFD, oldProtocolCanFD);
            }
        }

        /// <summary>
        /// Tests the transport layer properties.
        /// </summary>
        /// <param name="protocol">The XCP protocol to import.</param>
        /// <param name="oldProtocol">The existing XCP protocol.</param>
        private void TestTransportLayerPropertiesFd(IXcpProtocolCanFd protocol, IXcpProtocolCanFd oldProtocol)
        {
            // Only the transfer rate is given a display format. The other FD values use the
            // default format.
            CompareProperty(SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_TRANSFER_BAUDRATE, oldProtocol.FdTransferBaudrate, protocol.FdTransferBaudrate, Resources.PROPERTY_GRID_PROTO_PROP_FD_TRANSFER_BAUDRATE, PropertyValueDisplayFormat.BaudRate);
            CompareProperty(SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_MAX_DLC, oldProtocol.FdMaxDlc, protocol.FdMaxDlc, Resources.PROPERTY_GRID_PROTO_PROP_FD_MAX_DLC);
            CompareProperty(SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_MAX_DLC_REQUIRED, oldProtocol.FdMaxDlcRequired, protocol.FdMaxDlcRequired, Resources.PROPERTY_GRID_PROTO_PROP_FD_MAX_DLC_REQUIRED);
            CompareProperty(SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_BTL_CYCLES, oldProtocol.FdBtlCycles, protocol.FdBtlCycles, Resources.PROPERTY_GRID_PROTO_PROP_FD_BTL_CYCLES);
            CompareProperty(SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_RECEIVER_SAMPLE_POINT, oldProtocol.FdReceiverSamplePoint, protocol.FdReceiverSamplePoint, Resources.PROPERTY_GRID_PROTO_PROP_FD_RECEIVER_SAMPLE_POINT);
            CompareProperty(SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_SJW, oldProtocol.FdSjw, protocol.FdSjw, Resources.PROPERTY_GRID_PROTO_PROP_FD_SJW);
            CompareProperty(SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_SYNC_EDGE, oldProtocol.FdSyncEdge, protocol.FdSyncEdge, Resources.PROPERTY_GRID_PROTO_PROP_FD_SYNC_EDGE);
            CompareProperty(SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_SENDER_SAMPLE_POINT, oldProtocol.FdSenderSamplePoint, protocol.FdSenderSamplePoint, Resources.PROPERTY_GRID_PROTO_PROP_FD_SENDER_SAMPLE_POINT);
            CompareProperty(SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_TRANSCEIVER_DELAY_COMPENSATION, oldProtocol.FdTransceiverDelayCompensation, protocol.FdTransceiverDelayCompensation, Resources.PROPERTY_GRID_PROTO_PROP_FD_TRANSCEIVER_DELAY_COMPENASTION);
        }

        /// <summary>
        /// List of supported properties.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]{
            SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_TRANSFER_BAUDRATE,
            SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_MAX_DLC,
            SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_MAX_DLC_REQUIRED,
            SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_BTL_CYCLES,
            SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_RECEIVER_SAMPLE_POINT,
            SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_SJW,
            SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_SYNC_EDGE,
            SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_SENDER_SAMPLE_POINT,
            SynchronizingProtocolXcpOnCanFd.PROPERTY_FD_TRANSCEIVER_DELAY_COMPENSATION};
    }
}
