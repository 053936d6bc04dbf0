/*
 * Synchronizes the XCP protocol settings of an ECU whose transport layer is the Ixxat FlexRay
 * type, on top of the XCP-on-Ethernet base class, by comparing an imported protocol with the
 * existing one. The constructor hands both protocols to the base, sets the grid caption and then
 * runs the general property comparison followed by the transport-layer comparison. The
 * transport-layer step lets the base compare its own settings first and then adds four comparisons
 * for this layer type. Reset requests for the three names this class adds are written back onto
 * the transport layer, and any other name goes to the base.
 */
namespace CALVETIX.Import.Handler
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Handler.Properties;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;
    using ProtocolTypes = CALVETIX.Shared.Types.ProtocolTypes;

    /// <summary>Protocol Properties synchronizing XCP on FlexRay/Ixxat</summary>
    internal class SynchronizingProtocolXCPonTCPfx : SynchronizingProtocolXCPonEthernet
    {
        #region Static Fields (and Constants)

        /// <summary>
        /// Names this class appends to the base list; they are the switch labels in ResetProperty
        /// and the first three names compared in the private transport-layer overload. The
        /// constants below can be used here before their declaration because they are compile-time
        /// constants.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]
            {
                PROPERTY_CONVERTER_VERSION,
                PROPERTY_FIRMWARE_FILE_PATH,
                PROPERTY_XCP_MODULE_VERSION
            };

        private const string PROPERTY_CONVERTER_VERSION = "ConverterVersion";
        private const string PROPERTY_FIRMWARE_FILE_PATH = "FirmwareFilePath";
        private const string PROPERTY_XCP_MODULE_VERSION = "XcpModuleVersion";

        #endregion


        #region Constructors

        public SynchronizingProtocolXCPonTCPfx(
            SynchronizingEcu ecu,
            IXcpProtocol protocol,
            IXcpProtocol oldProtocol,
            MissingSignalHandling missingSignalHandling)
            : base(ecu, protocol, oldProtocol, ImporterObjectType.PROTOCOL_XCPonIxxatFlexRay, missingSignalHandling)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_XCP_IXXAT_FLEXRAY;
            this.Init(protocol, oldProtocol);
        }

        #endregion
                

        #region Methods (protected)

        /// <summary>
        /// Overwrites supportedSampleRates with whatever the connector returns; the connector is
        /// taken from the ecu argument, not from a stored field.
        /// </summary>
        protected override void InitSampleRates(SynchronizingEcu ecu)
        {
            // Sample rates come from the connector for the XCPonTCPfx protocol type.
            this.supportedSampleRates = ecu.Connector.GetSupportedSampleRates(ProtocolTypes.XCPonTCPfx);
        }

        #endregion


        #region Methods (private)

        /// <summary>
        /// Runs the general protocol comparison first and the transport-layer comparison second;
        /// the second call dispatches through the override in this class.
        /// </summary>
        private void Init(IXcpProtocol protocol, IXcpProtocol oldProtocol)
        {
            this.TestProperties(protocol, oldProtocol);
            this.TestTransportLayerProperties(protocol, oldProtocol);
        }

        #endregion

        
        #region Properties (public)

        /// <summary>Get a list of supported property names</summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                // A fresh list is built on every read, so a caller can change it without affecting
                // the static array; base names come first and duplicates are not removed.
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
        /// <param name = "prop">A synchronized property</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                // Each case walks from the importer object to its transport layer and unboxes
                // OldValue to the exact property type, so a boxed int for ConverterVersion or
                // XcpModuleVersion would throw InvalidCastException.
                case PROPERTY_CONVERTER_VERSION:
                    ((IXcpProtocolIxxatFlexRay)((IXcpProtocol)prop.ImporterObject).TransportLayer).ConverterVersion = (uint)prop.OldValue;
                    break;
                case PROPERTY_FIRMWARE_FILE_PATH:
                    ((IXcpProtocolIxxatFlexRay)((IXcpProtocol)prop.ImporterObject).TransportLayer).FirmwareFilePath = (string)prop.OldValue;
                    break;
                case PROPERTY_XCP_MODULE_VERSION:
                    ((IXcpProtocolIxxatFlexRay)((IXcpProtocol)prop.ImporterObject).TransportLayer).XcpModuleVersion = (uint)prop.OldValue;
                    break;
                // Names this class does not add, including the transport layer version compared
                // below, fall through to the base reset.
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
            // Only an Ixxat FlexRay transport layer is compared; for any other layer neither the
            // base comparison nor the extra ones run here.
            if (protocol.TransportLayer is IXcpProtocolIxxatFlexRay transLayer)
            {
                base.TestTransportLayerProperties(protocol, oldProtocol);

                IXcpProtocolIxxatFlexRay oldTransLayer = oldProtocol as IXcpProtocolIxxatFlexRay;
                this.TestTransportLayerProperties(transLayer, oldTransLayer);
            }
        }

        /// <summary>Compares all Transport Layer properties.</summary>
        private void TestTransportLayerProperties(IXcpProtocolIxxatFlexRay protocol, IXcpProtocolIxxatFlexRay oldProtocol)
        {
            // Each call passes the old value before the new one, followed by the caption resource;
            // the transport layer version uses an inherited name that is not in this class's list.
            this.CompareProperty(PROPERTY_CONVERTER_VERSION, oldProtocol.ConverterVersion, protocol.ConverterVersion, Resources.PROPERTY_GRID_PROTO_PROP_CONVERTER_VERSION);
            this.CompareProperty(PROPERTY_FIRMWARE_FILE_PATH, oldProtocol.FirmwareFilePath, protocol.FirmwareFilePath, Resources.PROPERTY_GRID_PROTO_PROP_FIRMWARE_FILE_PATH);
            this.CompareProperty(PROPERTY_XCP_MODULE_VERSION, oldProtocol.XcpModuleVersion, protocol.XcpModuleVersion, Resources.PROPERTY_GRID_PROTO_PROP_XCP_MODULE_VERSION);
            this.CompareProperty(PROPERTY_TRANSPORT_LAYER_VERSION, oldProtocol.TransportLayerVersion, protocol.TransportLayerVersion, Resources.PROPERTY_GRID_PROTO_PROP_TRANSPORT_LAYER_VERSION);
        }

        #endregion
    }
}
