using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Defines a synchronizing protocol for protocol XCP On CAN.
    /// </summary>
    public class SynchronizingProtocolXcpOnCan : SynchronizingProtocolXcp
    {
        /// <summary>
        /// Property name CAN Baud rate.
        /// </summary>
        protected const string PROPERTY_BAUDRATE = "BaudRate";
        /// <summary>
        /// Property name for CAN message identifier used for messages sent by the master to the slave.
        /// </summary>
        protected const string PROPERTY_CAN_ID_MASTER = "CanIDMaster";
        /// <summary>
        /// Property name for CAN message identifier used for messages sent by the slave to the master.
        /// </summary>
        protected const string PROPERTY_CAN_ID_SLAVE = "CanIDSlave";
        /// <summary>
        /// Property name Max_DLC_required.
        /// </summary>
        protected const string PROPERTY_MAX_DLC_REQUIRED = "MaxDlcRequired";
        /// <summary>
        /// Property name MaxBusLoad.
        /// </summary>
        protected const string PROPERTY_MAX_BUS_LOAD = "MaxBusLoad";

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingProtocolXcpOnCan"/> class.
        /// </summary>
        /// <param name="ecu">The related ECU.</param>
        /// <param name="protocol">The XCP protocol to import.</param>
        /// <param name="oldProtocol">The existing XCP protocol.</param>
        /// <param name="missingSignalHandling">The handling of missing signals.</param>
        public SynchronizingProtocolXcpOnCan(SynchronizingEcu ecu, IXcpProtocol protocol, IXcpProtocol oldProtocol, Shared.Types.MissingSignalHandling missingSignalHandling)
            : this(ecu, protocol, oldProtocol, ImporterObjectType.PROTOCOL_XCPonCAN, Resources.PROPERTY_GRID_CAPTION_PROTOCOL_XCP_CAN, missingSignalHandling)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingProtocolXcpOnCan"/> class.
        /// </summary>
        /// <param name="ecu">The related ECU.</param>
        /// <param name="protocol">The XCP protocol to import.</param>
        /// <param name="oldProtocol">The existing XCP protocol.</param>
        /// <param name="objectType">Specifies the importer object type.</param>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="missingSignalHandling">The handling of missing signals.</param>
        protected SynchronizingProtocolXcpOnCan(SynchronizingEcu ecu, IXcpProtocol protocol, IXcpProtocol oldProtocol, ImporterObjectType objectType, string typeName, Shared.Types.MissingSignalHandling missingSignalHandling)
            : base(ecu, protocol, oldProtocol, objectType, missingSignalHandling)
        {
            // The caption must be stored before Init runs, because Init already adds compared
            // properties for review and those entries may need the type name for display.
            this.objectTypeName = typeName;
            // Init runs from this constructor, so the CAN FD subclass gets the CAN comparisons
            // through the virtual TestTransportLayerProperties override without calling Init
            // again.
            Init(protocol, oldProtocol);
        }

        /// <summary>
        /// Initializes the supported sample rates from the IECU object (ConnectionConfigurationConnector).
        /// </summary>
        protected override void InitSampleRates(SynchronizingEcu ecu)
        {
            this.supportedSampleRates = ecu.Connector.GetSupportedSampleRates(Shared.Types.ProtocolTypes.XCPonCAN);
        }

        /// <summary>
        /// Takes care about init actions such as add protocol properties.
        /// </summary>
        /// <param name="protocol">The XCP protocol to import.</param>
        /// <param name="oldProtocol">The existing XCP protocol.</param>
        private void Init(IXcpProtocol protocol, IXcpProtocol oldProtocol)
        {
            // General XCP properties are compared first, then the transport layer properties, so
            // the review list shows protocol-wide entries before CAN-specific ones.
            TestProperties(protocol, oldProtocol);
            // This is a virtual call, so a derived class's override runs here before that derived
            // class's own constructor body has executed.
            TestTransportLayerProperties(protocol, oldProtocol);
        }

        /// <summary>
        /// Gets the list of supported properties.
        /// </summary>
        /// <value>
        /// The list of supported properties.
        /// </value>
        protected override List<string> SupportedProperties
        {
            // Combined names of the base XCP properties and the CAN properties.
            get
            {
                // A new list is built on every read, so a caller that adds to the result never
                // changes the base class list or the static array below.
                List<string> properties = new List<string>();
                foreach (string s in base.SupportedProperties)
                {
                    properties.Add(s);
                }
                // The base names come first, then the CAN names. A derived class appends its own
                // names after these, which keeps the order from general to specific.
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
            // Each case here must cover a name that TestTransportLayerProperties compares, and the
            // cast must match the type that was compared. A name missing here falls through to the
            // base class.
            switch (prop.Property)
            {
                // OldValue holds the boxed value passed to CompareProperty. Unboxing needs the
                // exact type: Baudrate was compared as uint, so a cast to int or long would throw
                // InvalidCastException.
                case PROPERTY_BAUDRATE:
                    ((IXcpProtocolCan)((IXcpProtocol)prop.ImporterObject).TransportLayer).Baudrate = (uint)prop.OldValue;
                    break;
                case PROPERTY_CAN_ID_MASTER:
                    ((IXcpProtocolCan)((IXcpProtocol)prop.ImporterObject).TransportLayer).CanIDMaster = (uint)prop.OldValue;
                    break;
                case PROPERTY_CAN_ID_SLAVE:
                    ((IXcpProtocolCan)((IXcpProtocol)prop.ImporterObject).TransportLayer).CanIDSlave = (uint)prop.OldValue;
                    break;
                // This is unboxed as bool, which matches the MaxDlcRequired value passed to
                // CompareProperty.
                case PROPERTY_MAX_DLC_REQUIRED:
                    ((IXcpProtocolCan)((IXcpProtocol)prop.ImporterObject).TransportLayer).MaxDlcRequired = (bool)prop.OldValue;
                    break;
                // This is unboxed as double. A boxed float or decimal here would throw on reset.
                case PROPERTY_MAX_BUS_LOAD:
                    ((IXcpProtocolCan)((IXcpProtocol)prop.ImporterObject).TransportLayer).MaxBusLoad = (double)prop.OldValue;
                    break;
                // Names not handled here, such as the transport layer version, are passed to the
                // base class to reset.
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
            // The as-cast yields null when the transport layer is not CAN. In that case no CAN
            // property is compared and nothing is added to the review list.
            IXcpProtocolCan protocolCan = protocol.TransportLayer as IXcpProtocolCan;
            if (protocolCan != null)
            {
                IXcpProtocolCan oldProtocolCan = oldProtocol as IXcpProtocolCan;
                // This calls the typed overload below, which the CAN FD subclass also reuses for
                // the shared CAN values.
                TestTransportLayerProperties(protocolCan, oldProtocolCan);
            }
        }

        /// <summary>
        /// Tests the transport layer properties.
        /// </summary>
        /// <param name="protocol">The XCP protocol to import.</param>
        /// <param name="oldProtocol">The existing XCP protocol.</param>
        protected void TestTransportLayerProperties(IXcpProtocolCan protocol, IXcpProtocolCan oldProtocol)
        {
            // A baud rate of 0 in the imported protocol is not compared, so an unset rate never
            // shows up as a change from the existing rate.
            if (protocol.Baudrate > 0)
            {
                CompareProperty(SynchronizingProtocolXcpOnCan.PROPERTY_BAUDRATE, oldProtocol.Baudrate, protocol.Baudrate, Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE, PropertyValueDisplayFormat.BaudRate);
            }
            // Identifiers are shown as 32-bit hex, for example 0x7E0 rather than 2016.
            CompareProperty(SynchronizingProtocolXcpOnCan.PROPERTY_CAN_ID_MASTER, oldProtocol.CanIDMaster, protocol.CanIDMaster, Resources.PROPERTY_GRID_PROTO_PROP_CAN_ID_MASTER, PropertyValueDisplayFormat.Hex32);
            CompareProperty(SynchronizingProtocolXcpOnCan.PROPERTY_CAN_ID_SLAVE, oldProtocol.CanIDSlave, protocol.CanIDSlave, Resources.PROPERTY_GRID_PROTO_PROP_CAN_ID_SLAVE, PropertyValueDisplayFormat.Hex32);
            CompareProperty(SynchronizingProtocolXcpOnCan.PROPERTY_MAX_DLC_REQUIRED, oldProtocol.MaxDlcRequired, protocol.MaxDlcRequired, Resources.PROPERTY_GRID_PROTO_PROP_MAX_DLC_REQUIRED, PropertyValueDisplayFormat.Boolean);
            // The version is compared and listed here, but the switch in ResetProperty has no case
            // for it, so resetting it goes to the base class.
            CompareProperty(SynchronizingProtocolXcpOnCan.PROPERTY_TRANSPORT_LAYER_VERSION, oldProtocol.TransportLayerVersion, protocol.TransportLayerVersion, Resources.PROPERTY_GRID_PROTO_PROP_TRANSPORT_LAYER_VERSION);
            // Unlike the values above, no display format is given for the bus load.
            CompareProperty(SynchronizingProtocolXcpOnCan.PROPERTY_MAX_BUS_LOAD, oldProtocol.MaxBusLoad, protocol.MaxBusLoad, Resources.PROPERTY_GRID_PROTO_PROP_MAX_BUS_LOAD);
        }

        /// <summary>
        /// List of supported properties.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]{
            SynchronizingProtocolXcpOnCan.PROPERTY_BAUDRATE,
            SynchronizingProtocolXcpOnCan.PROPERTY_CAN_ID_MASTER,
            SynchronizingProtocolXcpOnCan.PROPERTY_CAN_ID_SLAVE,
            SynchronizingProtocolXcpOnCan.PROPERTY_MAX_DLC_REQUIRED,
            SynchronizingProtocolXcpOnCan.PROPERTY_MAX_BUS_LOAD};
    }
}
