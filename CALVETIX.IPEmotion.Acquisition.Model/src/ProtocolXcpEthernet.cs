/*
 * Configures an XCP protocol node for Ethernet transport and stores each setting (destination and
 * source address, destination port, host name, media type, address type and IPv6 addresses) as a
 * named value on the node through the inherited GetValue and SetOrAdd calls. The string address
 * properties DestIpAddress and SrcIpAddress convert to and from the uint properties, so text and
 * numeric access share one stored value. The IPv4, port, host and media setters ignore unchanged
 * values; otherwise they record the new value and then fire a ConfiguredRtInit node change. Two
 * static caches are built on first use and shared by every instance: the KnownProperties
 * dictionary and the property-browser set. EditPaste runs the base paste first and then copies the
 * Ethernet settings from a matching source node.
 */
using System;
using System.Collections.Generic;

using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Protocol over ETH
    /// </summary>
    public class ProtocolXcpEthernet : ProtocolXcp, CALVETIX.Acquisition.Model.IXcpProtocolEthernet, IMalProtocolXcpEthernet
    {
        #region Constructors...

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolXcpEthernet" /> class.
        /// </summary>
        public ProtocolXcpEthernet()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolXcpEthernet"/> class.
        /// </summary>
        /// <param name="idServer">The id server.</param>
        public ProtocolXcpEthernet(IDServer idServer)
            : base(idServer)
        {
        }

        #endregion

        #region IPE node variables...

        /// <summary>
        /// Defines the destination ip parameter
        /// </summary>
        protected const string PARAMETER_DESTINATION_IP = "destinationIp";

        /// <summary>
        /// Defines the destination port parameter
        /// </summary>
        protected const string PARAMETER_DESTINATION_PORT = "destinationPort";

        /// <summary>
        /// Defines the host name parameter
        /// </summary>
        protected const string PARAMETER_HOST_NAME = "hostName";

        /// <summary>
        /// Defines the media type parameter
        /// </summary>
        protected const string PARAMETER_MEDIA_TYPE = "mediaType";

        /// <summary>
        /// Defines the source ip parameter
        /// </summary>
        protected const string PARAMETER_SOURCE_IP = "sourceIp";

        /// <summary>
        /// Defines the default destination ip address
        /// </summary>
        private const uint defaultDestinationIpAddress = 0;

        /// <summary>
        /// Defines the default source ip address
        /// </summary>
        private const uint defaultSourceIpAddress = 0;

        /// <summary>
        /// Defines the default destination ip port
        /// </summary>
        private const ushort defaultDestinationIpPort = 1024;

        /// <summary>
        /// Defines all command which are supported by this class
        /// </summary>
        private static Dictionary<string, string> commands;

        /// <summary>
        /// Defines the property set for this protocol
        /// </summary>
        private static IpeMotionNodePropertySet propertySetProtocolXcpEthernet;

        #endregion

        #region Setup tree Members

		/// <summary>
		/// Returns how this node is shown in the setup tree.
		/// </summary>
		/// <returns></returns>
		public override int ShownInSetupTree()
		{
		  // The value is a constant, so every instance reports the same setup-tree setting no
		  // matter what it is configured with.
		  return 19;
		}

        #endregion

        #region Edit Methods...

        /// <summary>
        /// Paste node from source to target.
        /// </summary>
        /// <param name="sourceNode">Source node.</param>
        /// <param name="insertIndex">The insert index.</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base paste runs first so the inherited XCP settings are copied whatever the
            // source type is; the Ethernet-specific copy below only adds to it.
            base.EditPaste(sourceNode, insertIndex);

            // The as cast gives null for any source that is not a ProtocolXcpEthernet, for example
            // a protocol node for another transport, and then only the base settings are pasted.
            ProtocolXcpEthernet protocol = sourceNode as ProtocolXcpEthernet;
            if (protocol == null)
                return;

            // Each assignment goes through the public setter, so any value that differs records
            // the change and fires its own node change. The destination address is copied as text
            // and parsed back to a uint, while the source address is copied directly as a uint.
            try
            {
                DestIpAddress = protocol.DestIpAddress;
                DestPort = protocol.DestPort;
                HostName = protocol.HostName;
                MediaType = protocol.MediaType;
                SourceIpAddress = protocol.SourceIpAddress;
            }
            catch (Exception exception)
            {
                // If a setter throws, the copies still to come are skipped and the ones already
                // made stay in place; the error is only traced with the node name and is not
                // rethrown to the caller.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "CONFIGURATION", "Paste-ProtocolXcpEth {0}: {1}", Name, exception.ToString());
                return;
            }
        }

        #endregion

        #region XCP IP Ethernet specific properties...

        /// <summary>
        /// Gets or sets the destination IP address as uint.
        /// </summary>
        /// <value>The destination ip address.</value>
        public UInt32 DestinationIpAddress
        {
            get
            {
                // With no stored value the default 0 is returned, which ConvertIpAddressToString
                // then turns into the text form of DestIpAddress.
                return (UInt32)GetValue(PARAMETER_DESTINATION_IP, defaultDestinationIpAddress);
            }
            set
            {
                // Comparing with the current value keeps a repeated assignment from recording
                // anything or raising an event; on a new node, setting 0 does nothing because the
                // getter already returns the default 0.
                if (value == DestinationIpAddress)
                    return;
                // The value is stored before the change is fired, so listeners that react to
                // ConfiguredRtInit read the new address.
                SetOrAddRecordableValue(PARAMETER_DESTINATION_IP, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the source IP address as uint.
        /// </summary>
        /// <value>The source ip address.</value>
        public UInt32 SourceIpAddress
        {
            get
            {
                // Falls back to 0 when the node has no source address stored, the same default as
                // the destination address.
                return (UInt32)GetValue(PARAMETER_SOURCE_IP, defaultSourceIpAddress);
            }
            set
            {
                // Same no-change check as the destination address: an equal value returns early,
                // with no recording and no event.
                if (value == SourceIpAddress)
                    return;
                SetOrAddRecordableValue(PARAMETER_SOURCE_IP, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the destination IP address as string (e.g. 192.168.0.10)
        /// </summary>
        /// <value>The destination ip address.</value>
        public String DestIpAddress
        {
            get
            {
                // The text is always derived from the stored uint and never stored itself, so it
                // cannot drift from DestinationIpAddress.
                return ConvertTool.ConvertIpAddressToString(DestinationIpAddress);
            }
            set
            {
                // The parsed uint goes through the DestinationIpAddress setter, so the text form
                // gets the same no-change check, recording and node change as numeric assignment.
                DestinationIpAddress = ConvertTool.ConvertStringToIpAddress(value);
            }
        }

        /// <summary>
        /// Gets or sets the destination ip port.
        /// </summary>
        /// <value>The destination port.</value>
        public UInt16 DestPort
        {
            get
            {
                // With no stored port the getter returns 1024; a fresh node assigned 1024
                // therefore records nothing.
                return (UInt16)GetValue(PARAMETER_DESTINATION_PORT, defaultDestinationIpPort);
            }
            set
            {
                // Equal ports return early, so only a real change marks the configuration for
                // runtime re-initialisation.
                if (value == DestPort)
                    return;
                SetOrAddRecordableValue(PARAMETER_DESTINATION_PORT, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the name of the host.
        /// </summary>
        /// <value>The name of the host.</value>
        public String HostName
        {
            get
            {
                // The default is the empty string, so an unset host name reads as empty.
                return (String)GetValue(PARAMETER_HOST_NAME, string.Empty);
            }
            set
            {
                // The string == operator compares by value, so assigning an equal host name, or an
                // empty one on a fresh node, returns without recording or firing an event.
                if (value == HostName)
                    return;
                SetOrAddRecordableValue(PARAMETER_HOST_NAME, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the type of the media (UDP, TCP)..
        /// </summary>
        /// <value>The media.</value>
        public MediaType MediaType
        {
            get
            {
                // Reads as MediaType.Auto until a media type has been stored.
                return (MediaType)GetValue(PARAMETER_MEDIA_TYPE, CALVETIX.Shared.Types.MediaType.Auto);
            }
            set
            {
                // An unchanged media type returns early; any other value is recorded and then
                // triggers ConfiguredRtInit like the other Ethernet settings.
                if (value == MediaType)
                    return;
                SetOrAddRecordableValue(PARAMETER_MEDIA_TYPE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the source IP address as string.
        /// </summary>
        /// <value>The source ip address.</value>
        public String SrcIpAddress
        {
            get
            {
                // Formatted from the stored uint each time, the same way DestIpAddress is derived.
                return ConvertTool.ConvertIpAddressToString(SourceIpAddress);
            }
            set
            {
                // Routing through SourceIpAddress gives the text form the uint setter's no-change
                // check and node change.
                SourceIpAddress = ConvertTool.ConvertStringToIpAddress(value);
            }
        }

        /// <summary>
        /// Gets or sets the sub net mask.
        /// </summary>
        /// <value>The sub net mask.</value>
        public string SubNetMask
        {
            get
            {
                // Both accessors throw NotAvailableException, so any caller that reads or writes
                // every property of the node generically must skip SubNetMask.
                throw new NotAvailableException(this, "SubNetMask");
            }
            set
            {
                throw new NotAvailableException(this, "SubNetMask", value);
            }
        }

        /// <summary>
        /// Gets all known parameters.
        /// </summary>
        /// <value>All known parameters.</value>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Built once and kept in a static field, so every instance shares it. The base
                // dictionary is copied rather than changed, and each Ethernet key maps to an empty
                // string. Dictionary.Add throws ArgumentException if the base already contains one
                // of these five keys.
                if (commands == null)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);

                    commands.Add(PARAMETER_DESTINATION_IP, String.Empty);
                    commands.Add(PARAMETER_DESTINATION_PORT, String.Empty);
                    commands.Add(PARAMETER_HOST_NAME, String.Empty);
                    commands.Add(PARAMETER_MEDIA_TYPE, String.Empty);
                    commands.Add(PARAMETER_SOURCE_IP, String.Empty);
                }
                // The same dictionary instance is returned on every call, so changes made to it by
                // a caller are seen by all ProtocolXcpEthernet nodes.
                return commands;
            }
        }

        /// <summary>
        /// Returns the scripting code for this node and its childs which created it from scratch.
        /// </summary>
        /// <returns></returns>
        public override string HierarchieToScriptCode()
        {
            //--- Hierachie in script ----
            string VbScript = base.HierarchieToScriptCode();
           
            // The base result is returned unchanged; this class adds nothing to the hierarchy
            // script.
            return VbScript;
        }

        /// <summary>
        /// Returns an empty string for every command and parameter set, so this class never
        /// produces script code for a single command.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return String.Empty;
        }

        #endregion

        #region IIpeMotionNode Members...

        #region IPropertySetable Members...

        /// <summary>
        /// Gets a value indicating which control item will be shown in property browser
        /// </summary>
        /// <returns></returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // The set is built only on the first call and then shared by all instances, so
            // changing it at runtime affects every Ethernet XCP node.
            if (propertySetProtocolXcpEthernet == null)
            {
                // Setup general configuration property set...
                propertySetProtocolXcpEthernet = new IpeMotionNodePropertySet("ProtocolXcpEthernet");
                // The general group comes first, followed by the ECU group and then the Ethernet
                // group; groups are added in the order they are built.
                IpeMotionNodePropertyGroup groupXcpGeneral = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_GENERAL, Properties.Resources.GROUP_GENERAL);
                groupXcpGeneral.AddNode(new IpeMotionNodeProperty("ProtocolTypeName", Properties.Resources.PROPERTY_PROTOCOL_TYPE, Properties.Resources.PROPERTY_PROTOCOL_TYPE));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("Version", "VersionUi", Properties.Resources.PROPERTY_VERSION, Properties.Resources.PROPERTY_DECRIPTION_PROTOCOL_VERSION));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("TransportLayerVersion", "TransportLayerVersionUi", Properties.Resources.PROPERTY_TRANSPORT_LAYER_VERSION, Properties.Resources.PROPERTY_DESCRIPTION_TRANSPORT_LAYER_VERSION));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("ByteOrder", "ByteOrderUi", Properties.Resources.PROPERTY_BYTE_ORDER, Properties.Resources.PROPERTY_DESCRIPTION_BYTE_ORDER));
                // Most entries take a property name, a second name, a display label and a
                // description; here both names are SeedAndKey.
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("SeedAndKey", "SeedAndKey", Properties.Resources.PROPERTY_SEED_AND_KEY, Properties.Resources.PROPERTY_DESCRIPTION_SEED_AND_KEY));
                propertySetProtocolXcpEthernet.AddGroup(groupXcpGeneral);

                // Setup ECU configuration property set...
                groupXcpGeneral = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_ECU, Properties.Resources.GROUP_ECU);
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("AddressGranularity", "AddressGranularity", Properties.Resources.PROPERTY_ADDRESS_GRANULARITY, Properties.Resources.PROPERTY_DESCRIPTION_ADDRESS_GRANULARITY));
                // This entry and a few others use the shorter constructor with a single name
                // before the label and description.
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("AddrExtensionType", Properties.Resources.PROPERTY_ADDRESS_EXTENSION_TYPE, Properties.Resources.PROPERTY_DESCRIPTION_ADDRESS_EXTENSION_TYPE));
                groupXcpGeneral.AddNode(new IpeMotionNodeProperty("DaqConfigType", "DaqConfigType", Properties.Resources.PROPERTY_DAQ_CONFIG_TYPE, Properties.Resources.PROPERTY_DESCRIPTION_DAQ_CONFIG_TYPE));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("GranularityOdtEntrySizeDaq", Properties.Resources.PROEPRTY_GRANULARITY_SIZE , Properties.Resources.PROPERTY_DESCRIPTION_GRANULARITY_ODT_SIZE_DAQ));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("IdentificationFieldType", "IdentificationFieldType", Properties.Resources.PROPERTY_IDENTIFICATION_FIELD_TYPE, Properties.Resources.PROPERTY_DESCRIPTION_IDENTIFICATION_FIELD_TYPE));
                // The init-slave entries pass an extra true, and some also pass a ControlType that
                // selects a check box or integer edit instead of the default editor.
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("InitSlave", "InitSlave", Properties.Resources.PROPERTY_INIT_SLAVE, Properties.Resources.PROPERTY_DESCRIPTION_INIT_SLAVE, ControlType.CheckBox, true));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("SlaveInitData", "SlaveInitDataUi", Properties.Resources.PROPERTY_SLAVE_INIT_DATA, Properties.Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA, true));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("SlaveInitDataAddress", "SlaveInitDataAddress", Properties.Resources.PROPERTY_SLAVE_INIT_DATA_ADDRESS, Properties.Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA_ADDRESS, ControlType.IntegerEdit, true));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("SlaveInitDataAddressExtension", "SlaveInitDataAdrExtension", Properties.Resources.PROPERTY_SLAVE_INIT_DATA_ADDRESS_EXTENSION, Properties.Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA_ADDRESS_EXTENSION, ControlType.IntegerEdit, true));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("MaxCto", "MaxCto", Properties.Resources.PROPERTY_MAX_CTO, Properties.Resources.PROPERTY_DESCRIPTION_MAX_CTO));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("MaxDaq", "MaxDaq", Properties.Resources.PROPERTY_MAX_DAQ, Properties.Resources.PROPERTY_DESCRIPTION_MAX_DAQ));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("MaxDto", "MaxDto", Properties.Resources.PROPERTY_MAX_DTO, Properties.Resources.PROPERTY_DESCRIPTION_MAX_DTO));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("MaxEventChannel", "MaxEventChannel", Properties.Resources.PROPERTY_MAX_EVENT_CHANNEL, Properties.Resources.PROPERTY_DESCRIPTION_MAX_EVENT_CHANNEL));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("MaxOdtEntrySizeDaq", "MaxOdtEntrySizeDaq", Properties.Resources.PROPERTY_MAX_ODT_ENTRY_SIZE_DAQ, Properties.Resources.PROPERTY_DESCRIPTION_MAX_ODT_ENTRY_SIZE_DAQ));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("MinDaq", "MinDaq", Properties.Resources.PROPERTY_MIN_DAQ, Properties.Resources.PROPERTY_DESCRIPTION_MIN_DAQ));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("OptimizationType", "OptimizationType", Properties.Resources.PROPERTY_OPTIMIZATION_TYPE, Properties.Resources.PROPERTY_DESCRIPTION_OPTIMIZATION_TYPE));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("OptionalCommandList", "OptionalCmdListUi", Properties.Resources.PROPERTY_OPTIONAL_COMMAND_LIST, Properties.Resources.PROPERTY_DESCRIPTION_OPTIONAL_COMMAND_LIST));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("OverloadIndicationType", Properties.Resources.PROPERTY_OVERLOAD_INDICATION_TYPE, Properties.Resources.PROPERTY_DESCRIPTION_OVERLOAD_INDICATION_TYPE));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("PidOffSupported", "PidOffSupported", Properties.Resources.PROPERTY_PID_OFF_SUPPORTED, Properties.Resources.PROPERTY_DESCRIPTION_PID_OFF_SUPPORTED, ControlType.CheckBox));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("PrescalerSupported", "PrescalerSupported", Properties.Resources.PROPERTY_PRESCALER_SUPPORTED, Properties.Resources.PROPERTY_DESCRIPTION_PRESCALER_SUPPORTED, ControlType.CheckBox));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("ResumeOnSupported", "ResumeOnSupported", Properties.Resources.PROPERTY_RESUME_ON_SUPPORTED, Properties.Resources.PROPERTY_DESCRIPTION_RESUME_ON_SUPPORTED, ControlType.CheckBox));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("CommandTimeout", "CmdTimeout", Properties.Resources.PROPERTY_COMMAND_TIMEOUT, Properties.Resources.PROPERTY_DESCRIPTION_COMMAND_TIMEOUT));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("WaitTimeAfterError", "WaitTimeAfterError", Properties.Resources.PROPERTY_WAIT_TIME_AFTER_ERROR, Properties.Resources.PROPERTY_DESCRIPTION_WAIT_TIME_AFTER_ERROR));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("TimeStampSize", "TimeStampSize", Properties.Resources.PROPERTY_TIME_STAMP_SIZE, Properties.Resources.PROPERTY_DESCRIPTION_TIME_STAMP_SIZE));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("TimeStampResolution", "TimeStampResolution", Properties.Resources.PROPERTY_TIME_STAMP_RESOLUTION, Properties.Resources.PROPERTY_DESCRIPTION_TIME_STAMP_RESOLUTION));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("TimeStampTicks", "TimeStampTicks", Properties.Resources.PROPERTY_TIME_STAMP_TICKS, Properties.Resources.PROPERTY_DESCRIPTION_TIME_STAMP_TICKS));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("TimeStampFixed", "TimeStampFixed", Properties.Resources.PROPERTY_TIME_STAMP_FIXED, Properties.Resources.PROPERTY_DESCRIPTION_TIME_STAMP_FIXED, ControlType.CheckBox));
                propertySetProtocolXcpEthernet.AddGroup(groupXcpGeneral);

                // Setup Ethernet configuration property set...
                groupXcpGeneral = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_ETHERNET, Properties.Resources.GROUP_ETHERNET);
                // The second name of each Ethernet entry matches a property of this class, so the
                // address rows use the string forms DestIpAddress and SrcIpAddress rather than the
                // uint properties.
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("DestinationIpAddress", "DestIpAddress", Properties.Resources.PROPERTY_DESTINATION_IP, Properties.Resources.PROPERTY_DESCRIPTION_DESTINATION_IP));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("DestinationPort", "DestPort", Properties.Resources.PROPERTY_DESTINATION_PORT, Properties.Resources.PROPERTY_DESCRIPTION_DESTINATION_PORT));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("HostName", "HostName", Properties.Resources.PROPERTY_HOST_NAME, Properties.Resources.PROPERTY_DESCRIPTION_HOST_NAME));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("MediaType", "MediaType", Properties.Resources.PROPERTY_MEDIA_TYPE, Properties.Resources.PROPERTY_DESCRIPTION_MEDIA_TYPE));
                groupXcpGeneral.AddNode(new IpeMotionNodePropertySetable("SourceIpAddress", "SrcIpAddress", Properties.Resources.PROPERTY_SOURCE_IP, Properties.Resources.PROPERTY_DESCRIPTION_SOURCE_IP));
                propertySetProtocolXcpEthernet.AddGroup(groupXcpGeneral);

                // Init bool dictionaries for values that can not be handled in property set...
                propertySetProtocolXcpEthernet.Init();
            }
            // Later calls skip the whole build and return the cached set.
            return propertySetProtocolXcpEthernet;
        }
        #endregion
        #endregion

        /// <summary>
        /// The address type falls back to IPAddressType.IPv4. Unlike the IPv4 settings, this setter
        /// and the IPv6 address setters below call SetOrAddValue with no equality check and fire no
        /// node change.
        /// </summary>
        public IPAddressType IpAddressType
        {
            get { return (IPAddressType)GetValue("ipAddressType", IPAddressType.IPv4); }
            set { SetOrAddValue("ipAddressType", value); }
        }

        public string DestIPv6Address
        {
            // The IPv6 destination is stored as plain text with no conversion and reads as empty
            // until set.
            get { return (string)GetValue("destIPv6Address", string.Empty); }
            set { SetOrAddValue("destIPv6Address", value); }
        }

        public string SrcIPv6Address
        {
            // The IPv6 source is also kept as text; it is separate from SourceIpAddress and
            // SrcIpAddress, which hold the uint form.
            get { return (string)GetValue("srcIPv6Address", string.Empty); }
            set { SetOrAddValue("srcIPv6Address", value); }
        }
    }
}
