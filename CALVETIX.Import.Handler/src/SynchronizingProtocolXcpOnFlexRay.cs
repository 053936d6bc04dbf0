/*
 * Synchronizes the XCP protocol settings of an ECU whose transport layer is FlexRay by comparing
 * an imported protocol with the existing one, so that individual changes can be reset. The
 * constructor hands both protocols to the XCP base, sets the grid caption and then compares the
 * general protocol properties before the FlexRay transport-layer properties. The transport-layer
 * override does not call the base version, so only the seven FlexRay comparisons run in that step.
 * ResetProperty restores the six names this class adds directly on the FlexRay transport layer and
 * passes every other name to the base.
 */
namespace CALVETIX.Import.Handler
{
    using CALVETIX.Import.Handler.Properties;
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;
    using ProtocolTypes = CALVETIX.Shared.Types.ProtocolTypes;
    
    /// <summary>Protocol Properties synchronizing XCP on FlexRay</summary>
    internal class SynchronizingProtocolXcpOnFlexRay : SynchronizingProtocolXcp
    {
        #region Static Fields (and Constants)

        /// <summary>
        /// Six names appended to the base list; they match the switch cases in ResetProperty and
        /// the first six comparisons of the private overload.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]
            {
                PROPERTY_CLUSTER_ID,
                PROPERTY_FIBEX_FILE_NAME,
                PROPERTY_HEADER_FORMAT,
                PROPERTY_NAX,
                PROPERTY_PACKET_ALIGNMENT,
                PROPERTY_T1
            };

        private const string PROPERTY_CLUSTER_ID = "ClusterId";
        private const string PROPERTY_FIBEX_FILE_NAME = "FibexFileName";
        private const string PROPERTY_HEADER_FORMAT = "HeaderFormat";
        private const string PROPERTY_NAX = "Nax";
        private const string PROPERTY_PACKET_ALIGNMENT = "PacketAlignment";
        private const string PROPERTY_T1 = "T1";

        #endregion


        #region Constructors

        public SynchronizingProtocolXcpOnFlexRay(
            SynchronizingEcu ecu,
            IXcpProtocol protocol,
            IXcpProtocol oldProtocol,
            MissingSignalHandling missingSignalHandling)
            : base(ecu, protocol, oldProtocol, ImporterObjectType.PROTOCOL_XCPonFlexRay, missingSignalHandling)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_XCP_FLEXRAY;
            this.Init(protocol, oldProtocol);
        }

        #endregion


        #region Methods (protected)

        /// <summary>
        /// Replaces supportedSampleRates with the rates the ECU's connector reports for the
        /// XCPonFlexRay protocol type.
        /// </summary>
        protected override void InitSampleRates(SynchronizingEcu ecu)
        {
            this.supportedSampleRates = ecu.Connector.GetSupportedSampleRates(ProtocolTypes.XCPonFlexRay);
        }

        #endregion


        #region Methods (private)

        /// <summary>
        /// General protocol properties are compared first, then the FlexRay transport-layer
        /// properties through the override below.
        /// </summary>
        private void Init(IXcpProtocol protocol, IXcpProtocol oldProtocol)
        {
            this.TestProperties(protocol, oldProtocol);
            this.TestTransportLayerProperties(protocol, oldProtocol);
        }

        #endregion

        
        #region Properties (public)

        protected override List<string> SupportedProperties
        {
            get
            {
                // Returns a new list on every read, with the base names followed by the six
                // FlexRay names and no removal of duplicates.
                List<string> allProperties = new List<string>();

                foreach (string property in base.SupportedProperties)
                {
                    allProperties.Add(property);
                }

                foreach (string property in supportedProperties)
                {
                    allProperties.Add(property);
                }

                return allProperties;
            }
        }

        #endregion


        #region Methods (public)

        /// <summary>Reset a property to its original value</summary>
        /// <param name = "prop">Synchronizing ProtProperty information</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                // Every case casts the importer object to IXcpProtocol and its transport layer to
                // IXcpProtocolFlexRay, so a different layer type throws InvalidCastException.
                // OldValue must be boxed as the exact target type, for example a byte for Nax and
                // a ushort for T1.
                case PROPERTY_CLUSTER_ID:
                    ((IXcpProtocolFlexRay)((IXcpProtocol)prop.ImporterObject).TransportLayer).ClusterId = (string)prop.OldValue;
                    break;
                case PROPERTY_FIBEX_FILE_NAME:
                    ((IXcpProtocolFlexRay)((IXcpProtocol)prop.ImporterObject).TransportLayer).FibexFileName = (string)prop.OldValue;
                    break;
                case PROPERTY_HEADER_FORMAT:
                    ((IXcpProtocolFlexRay)((IXcpProtocol)prop.ImporterObject).TransportLayer).HeaderFormat = (XcpOnFlexRayHeaderFormatType)prop.OldValue;
                    break;
                case PROPERTY_NAX:
                    ((IXcpProtocolFlexRay)((IXcpProtocol)prop.ImporterObject).TransportLayer).Nax = (byte)prop.OldValue;
                    break;
                case PROPERTY_PACKET_ALIGNMENT:
                    ((IXcpProtocolFlexRay)((IXcpProtocol)prop.ImporterObject).TransportLayer).PacketAlignment = (PacketAlignmentType)prop.OldValue;
                    break;
                case PROPERTY_T1:
                    ((IXcpProtocolFlexRay)((IXcpProtocol)prop.ImporterObject).TransportLayer).T1 = (ushort)prop.OldValue;
                    break;
                // The transport layer version is compared below but is not in this class's list,
                // so like any other inherited name its reset is left to the base.
                default:
                    base.ResetProperty(prop);
                    break;
            }
        }

        #endregion


        #region Methods (hide)

        /// <summary>Compares all Transport Layer properties.</summary>
        protected override void TestTransportLayerProperties(IXcpProtocol protocol, IXcpProtocol oldProtocol)
        {
            // Transport layers that are not FlexRay are skipped entirely; unlike the
            // Ethernet-based classes, no base transport-layer comparison runs here.
            if (protocol.TransportLayer is IXcpProtocolFlexRay transLayer)
            {
                IXcpProtocolFlexRay oldTransLayer = oldProtocol as IXcpProtocolFlexRay;
                this.TestTransportLayerProperties(transLayer, oldTransLayer);
            }
        }

        /// <summary>Compares all Transport Layer properties.</summary>
        private void TestTransportLayerProperties(IXcpProtocolFlexRay protocol, IXcpProtocolFlexRay oldProtocol)
        {
            // Arguments go old value first, then new value, then caption resource; the calls
            // follow the order of the supported names, with the transport layer version last.
            this.CompareProperty(PROPERTY_CLUSTER_ID, oldProtocol.ClusterId, protocol.ClusterId, Resources.PROPERTY_GRID_PROTO_PROP_FLEXRAY_CLUSTER_ID);
            this.CompareProperty(PROPERTY_FIBEX_FILE_NAME, oldProtocol.FibexFileName, protocol.FibexFileName, Resources.PROPERTY_GRID_PROTO_PROP_FIBEX_FILE_NAME);
            this.CompareProperty(PROPERTY_HEADER_FORMAT, oldProtocol.HeaderFormat, protocol.HeaderFormat, Resources.PROPERTY_GRID_PROTO_PROP_FLEXRAY_HEADER_FORMAT);
            this.CompareProperty(PROPERTY_NAX, oldProtocol.Nax, protocol.Nax, Resources.PROPERTY_GRID_PROTO_PROP_FLEXRAY_NAX);
            this.CompareProperty(PROPERTY_PACKET_ALIGNMENT, oldProtocol.PacketAlignment, protocol.PacketAlignment, Resources.PROPERTY_GRID_PROTO_PROP_FLEXRAY_PACKET_ALIGNMENT);
            this.CompareProperty(PROPERTY_T1, oldProtocol.T1, protocol.T1, Resources.PROPERTY_GRID_PROTO_PROP_FLEXRAY_T1);
            this.CompareProperty(PROPERTY_TRANSPORT_LAYER_VERSION, oldProtocol.TransportLayerVersion, protocol.TransportLayerVersion, Resources.PROPERTY_GRID_PROTO_PROP_TRANSPORT_LAYER_VERSION);
        }

        #endregion
    }
}
