/*
 * ProtocolXcpTcpFx extends the XCP-over-TCP protocol node with three converter settings: a
 * converter version, an XCP module version and a firmware file path. Each setting is read from and
 * written to the node's value store, and every real change raises a node change of kind
 * ConfiguredRtInit. The five Ethernet entries inherited in KnownProperties are kept but blanked,
 * and CommandToVBScriptCode yields nothing for any command. The property set and the
 * KnownProperties dictionary are each built once and cached in static fields, so every instance of
 * the class returns the same objects.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.IPEmotion.Acquisition.MalApiEx;
    using CALVETIX.IPEmotion.Acquisition.Model.Properties;
    using CALVETIX.IPEmotion.Base;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared.Model;
    #endregion
    /// <summary>
    /// Model class for protocol.
    /// </summary>
    public class ProtocolXcpTcpFx : ProtocolXcpTcp, IMalProtocolXcpTcpFx, IXcpProtocolIxxatFlexRay
    {
        #region Fields
        /// <summary>
        /// Storage keys that the three converter properties below pass to GetValue and
        /// SetOrAddValue; they differ in case from the property names registered in GetPropertySet,
        /// for example "converterVersion" here against "ConverterVersion" there.
        /// </summary>
        private const string PARAMETER_CONVERTER_VERSION = "converterVersion";
        private const string PARAMETER_XCP_MODULE_VERSION = "xcpModuleVersion";
        private const string PARAMETER_FIRMWARE_FILE_PATH = "firmwareFilePath";

        /// <summary>
        /// Values the getters return while no value has been stored for the key, so a new node
        /// reports 0 for both versions.
        /// </summary>
        private const uint defaultConverterVersion = 0;
        private const uint defaultXcpModuleVersion = 0;

        /// <summary>
        /// Private and static, so it is a separate cache from the field of the same name in
        /// ProtocolXcpTcp; it holds this class's own copy of the map, shared by all instances.
        /// </summary>
        private static Dictionary<string, string> commands;
        /// <summary>
        /// Built on the first GetPropertySet call and then returned to every instance, so changes
        /// to it are seen by all ProtocolXcpTcpFx nodes.
        /// </summary>
        private static IpeMotionNodePropertySet propertySetProtocolXcpTcpFx;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolXcpTcpFx"/> class.
        /// </summary>
        public ProtocolXcpTcpFx()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolXcpTcpFx"/> class.
        /// </summary>
        /// <param name="idServer">The id server.</param>
        public ProtocolXcpTcpFx(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion

        #region Overrided Properties
        /// <summary>        
        /// Gets is the setup node shown in IPEmotion setup tree?
        /// </summary>
        public override int ShownInSetupTree()
        {
            // Returns a fixed value for every instance, whatever the node's state.
            return 22;
        }

        /// <summary>
        /// Gets a name to show in user interface of port number.
        /// </summary>
        public override string ProtocolTypeName
        {
            get
            {
                // Replaces the "XCPonTCP" name that ProtocolXcpTcp returns, so this node shows its
                // own protocol type.
                return "XCPonIXXAT-FlexRay";
            }
        }

        /// <summary>
        /// Gets or sets the converter version.
        /// </summary>
        /// <value>
        /// The converter version.
        /// </value>
        /// <remarks>Class and Property are used by migration and online design</remarks>
        public UInt32 ConverterVersion
        {
            get
            {
                // The cast unboxes the stored object; the setter stores a UInt32 and the default
                // constant is a uint, so both paths give the exact type the cast needs.
                return (UInt32)this.GetValue(PARAMETER_CONVERTER_VERSION, defaultConverterVersion);
            }

            set
            {
                // ignore setter calls with same values
                if (value == this.ConverterVersion) { return; }

                // The equality check reads through the getter, so on a node with nothing stored,
                // setting 0 matches the default and returns without storing a key or raising a
                // change.
                this.SetOrAddValue(PARAMETER_CONVERTER_VERSION, value);
                // Raised only after the value is stored, so listeners that read ConverterVersion
                // see the new value.
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the xcp module version.
        /// </summary>
        /// <value>The XCP module version.</value>
        /// <remarks>Class and Property are used by migration and online design</remarks>
        public UInt32 XcpModuleVersion
        {
            get
            {
                // Same pattern as ConverterVersion: the default 0 comes back until a value is
                // stored under the xcpModuleVersion key.
                return (UInt32)this.GetValue(PARAMETER_XCP_MODULE_VERSION, defaultXcpModuleVersion);
            }

            set
            {
                // ignore setter calls with same values
                if (value == this.XcpModuleVersion) { return; }

                // Reached only when the value differs from what the getter returns, so repeated
                // assignments of one value raise a single change.
                this.SetOrAddValue(PARAMETER_XCP_MODULE_VERSION, value);
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the firmware file path.
        /// </summary>
        /// <value>The firmware file path.</value>
        /// <remarks>Class and Property are used by migration and online design</remarks>
        public String FirmwareFilePath
        {
            get
            {
                // Falls back to an empty string, so assigning string.Empty to an unset node is a
                // no-op; a null value compares unequal to the empty default and goes on to be
                // stored.
                return (String)this.GetValue(PARAMETER_FIRMWARE_FILE_PATH, string.Empty);
            }

            set
            {
                // ignore setter calls with same values
                if (value == this.FirmwareFilePath) { return; }

                this.SetOrAddValue(PARAMETER_FIRMWARE_FILE_PATH, value);
                // Like the two version setters, a changed path raises ConfiguredRtInit.
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Determines whether [is parameter changeable] [the specified prop name].
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <returns><c>true</c> if [is parameter changeable] [the specified prop name]; otherwise, <c>false</c>.</returns>
        public override bool IsPropertyEditable(string propName)
        {
            // GetPropertySet is virtual, so this uses the shared set built below with its four
            // groups rather than the base class's set.
            IpeMotionNodePropertySet setProp = this.GetPropertySet();
            // Linear search through the groups in the order they were added, and through each
            // group's nodes in order.
            foreach (IpeMotionNodePropertyGroup group in setProp.GroupList)
            {
                foreach (IpeMotionNodeProperty node in group.NodeList)
                {
                    // The match is case-sensitive, so "hostname" does not find the "HostName"
                    // entry and the method ends up returning false.
                    if (node.Name.Equals(propName))
                    {
                        // The first node with a matching name decides the result: it must be
                        // visible and settable, otherwise false.
                        return !node.Hidden && node.Setable;
                    }
                }
            }

            // A name that appears in no group is treated as not editable.
            return false;
        }

        /// <summary>
        /// Gets dictionary for outbound connections.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Filled only once; later calls on any instance return the same dictionary object.
                if (commands == null)
                {
                    // base.KnownProperties is ProtocolXcpTcp's map, which already maps these five
                    // keys to GetInterface("IProtocolXCPonTCP") paths; the copy keeps every other
                    // inherited entry unchanged.
                    commands = new Dictionary<string, string>(base.KnownProperties);

                    // Overwriting with empty strings keeps the five Ethernet keys in the map but
                    // removes their XCPonTCP script paths for this protocol.
                    commands[PARAMETER_DESTINATION_IP] = string.Empty;
                    commands[PARAMETER_DESTINATION_PORT] = string.Empty;
                    commands[PARAMETER_HOST_NAME] = string.Empty;
                    commands[PARAMETER_MEDIA_TYPE] = string.Empty;
                    commands[PARAMETER_SOURCE_IP] = string.Empty;
                }

                return commands;
            }
        }

        /// <summary>
        /// Converts properties and the subnodes into a string to become executable in vbscript.
        /// </summary>
        /// <returns>
        ///   <see cref="string"/>.
        /// </returns>
        public override string HierarchieToScriptCode()
        {
            // Adds nothing to the base conversion; the script output comes entirely from the base
            // implementation.
            return base.HierarchieToScriptCode();
        }

        /// <summary>
        /// Gets parameter in script code
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        /// <param name="parameter">
        /// The command parameter.
        /// </param>
        /// <param name="hier">
        /// The node hierarchie.
        /// </param>
        /// <returns>
        /// VBScript or Python code line, empty if command is not available
        /// </returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Every command, whatever its parameters or hierarchy, maps to an empty string here.
            string parameterstring = string.Empty;

            return parameterstring;
        }

        /// <summary>
        /// Gets the property set of the node.
        /// </summary>
        /// <returns>Set of the properties to show for the node.</returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // Lazy build: the first caller constructs the whole set, and later callers get the
            // cached instance.
            if (propertySetProtocolXcpTcpFx == null)
            {
                propertySetProtocolXcpTcpFx = new IpeMotionNodePropertySet("ProtocolXcpTcpFx");

                // general settings
                IpeMotionNodePropertyGroup group = new IpeMotionNodePropertyGroup(Resources.GROUP_GENERAL, Resources.GROUP_GENERAL);
                // Groups are added in the order general, ECU, Ethernet, converter, and
                // IsPropertyEditable searches them in that same order.
                group.AddNode(new IpeMotionNodeProperty("ProtocolTypeName", Resources.PROPERTY_PROTOCOL_TYPE, Resources.PROPERTY_PROTOCOL_TYPE));
                group.AddNode(new IpeMotionNodePropertySetable("Version", "VersionUi", Resources.PROPERTY_VERSION, Resources.PROPERTY_DECRIPTION_PROTOCOL_VERSION));
                group.AddNode(new IpeMotionNodePropertySetable("TransportLayerVersion", "TransportLayerVersionUi", Resources.PROPERTY_TRANSPORT_LAYER_VERSION, Resources.PROPERTY_DESCRIPTION_TRANSPORT_LAYER_VERSION));
                group.AddNode(new IpeMotionNodePropertySetable("ByteOrder", "ByteOrderUi", Resources.PROPERTY_BYTE_ORDER, Resources.PROPERTY_DESCRIPTION_BYTE_ORDER));
                group.AddNode(new IpeMotionNodePropertySetable("SeedAndKey", "SeedAndKey", Resources.PROPERTY_SEED_AND_KEY, Resources.PROPERTY_DESCRIPTION_SEED_AND_KEY));
                // Each group must be added to the set after its nodes are filled, because the
                // variable is then pointed at a new group.
                propertySetProtocolXcpTcpFx.AddGroup(group);

                // ECU settings
                group = new IpeMotionNodePropertyGroup(Resources.GROUP_ECU, Resources.GROUP_ECU);
                group.AddNode(new IpeMotionNodePropertySetable("AddressGranularity", "AddressGranularity", Resources.PROPERTY_ADDRESS_GRANULARITY, Resources.PROPERTY_DESCRIPTION_ADDRESS_GRANULARITY));
                // Uses the overload with one name argument fewer than most neighbours, as do the
                // GranularityOdtEntrySizeDaq and OverloadIndicationType entries.
                group.AddNode(new IpeMotionNodePropertySetable("AddrExtensionType", Resources.PROPERTY_ADDRESS_EXTENSION_TYPE, Resources.PROPERTY_DESCRIPTION_ADDRESS_EXTENSION_TYPE));
                group.AddNode(new IpeMotionNodeProperty("DaqConfigType", "DaqConfigType", Resources.PROPERTY_DAQ_CONFIG_TYPE, Resources.PROPERTY_DESCRIPTION_DAQ_CONFIG_TYPE));
                group.AddNode(new IpeMotionNodePropertySetable("GranularityOdtEntrySizeDaq", Resources.PROEPRTY_GRANULARITY_SIZE, Resources.PROPERTY_DESCRIPTION_ADDRESS_GRANULARITY));
                group.AddNode(new IpeMotionNodePropertySetable("IdentificationFieldType", "IdentificationFieldType", Resources.PROPERTY_IDENTIFICATION_FIELD_TYPE, Resources.PROPERTY_DESCRIPTION_IDENTIFICATION_FIELD_TYPE));
                // InitSlave and the three SlaveInitData entries after it pass a trailing true that
                // most other ECU entries leave out.
                group.AddNode(new IpeMotionNodePropertySetable("InitSlave", "InitSlave", Resources.PROPERTY_INIT_SLAVE, Resources.PROPERTY_DESCRIPTION_INIT_SLAVE, ControlType.CheckBox, true));
                group.AddNode(new IpeMotionNodePropertySetable("SlaveInitData", "SlaveInitDataUi", Resources.PROPERTY_SLAVE_INIT_DATA, Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA, true));
                group.AddNode(new IpeMotionNodePropertySetable("SlaveInitDataAddress", "SlaveInitDataAddress", Resources.PROPERTY_SLAVE_INIT_DATA_ADDRESS, Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA_ADDRESS, ControlType.IntegerEdit, true));
                group.AddNode(new IpeMotionNodePropertySetable("SlaveInitDataAddressExtension", "SlaveInitDataAdrExtension", Resources.PROPERTY_SLAVE_INIT_DATA_ADDRESS_EXTENSION, Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA_ADDRESS_EXTENSION, ControlType.IntegerEdit, true));
                group.AddNode(new IpeMotionNodePropertySetable("MaxCto", "MaxCto", Resources.PROPERTY_MAX_CTO, Resources.PROPERTY_DESCRIPTION_MAX_CTO));
                group.AddNode(new IpeMotionNodePropertySetable("MaxDaq", "MaxDaq", Resources.PROPERTY_MAX_DAQ, Resources.PROPERTY_DESCRIPTION_MAX_DAQ));
                group.AddNode(new IpeMotionNodePropertySetable("MaxDto", "MaxDto", Resources.PROPERTY_MAX_DTO, Resources.PROPERTY_DESCRIPTION_MAX_DTO));
                group.AddNode(new IpeMotionNodePropertySetable("MaxEventChannel", "MaxEventChannel", Resources.PROPERTY_MAX_EVENT_CHANNEL, Resources.PROPERTY_DESCRIPTION_MAX_EVENT_CHANNEL));
                group.AddNode(new IpeMotionNodePropertySetable("MaxOdtEntrySizeDaq", "MaxOdtEntrySizeDaq", Resources.PROPERTY_MAX_ODT_ENTRY_SIZE_DAQ, Resources.PROPERTY_DESCRIPTION_MAX_ODT_ENTRY_SIZE_DAQ));
                group.AddNode(new IpeMotionNodePropertySetable("MinDaq", "MinDaq", Resources.PROPERTY_MIN_DAQ, Resources.PROPERTY_DESCRIPTION_MIN_DAQ));
                group.AddNode(new IpeMotionNodePropertySetable("OptimizationType", "OptimizationType", Resources.PROPERTY_OPTIMIZATION_TYPE, Resources.PROPERTY_DESCRIPTION_OPTIMIZATION_TYPE));
                group.AddNode(new IpeMotionNodePropertySetable("OptionalCommandList", "OptionalCmdListUi", Resources.PROPERTY_OPTIONAL_COMMAND_LIST, Resources.PROPERTY_DESCRIPTION_OPTIONAL_COMMAND_LIST));
                group.AddNode(new IpeMotionNodePropertySetable("OverloadIndicationType", Resources.PROPERTY_OVERLOAD_INDICATION_TYPE, Resources.PROPERTY_DESCRIPTION_OVERLOAD_INDICATION_TYPE));
                group.AddNode(new IpeMotionNodePropertySetable("PidOffSupported", "PidOffSupported", Resources.PROPERTY_PID_OFF_SUPPORTED, Resources.PROPERTY_DESCRIPTION_PID_OFF_SUPPORTED, ControlType.CheckBox));
                group.AddNode(new IpeMotionNodePropertySetable("PrescalerSupported", "PrescalerSupported", Resources.PROPERTY_PRESCALER_SUPPORTED, Resources.PROPERTY_DESCRIPTION_PRESCALER_SUPPORTED, ControlType.CheckBox));
                group.AddNode(new IpeMotionNodePropertySetable("ResumeOnSupported", "ResumeOnSupported", Resources.PROPERTY_RESUME_ON_SUPPORTED, Resources.PROPERTY_DESCRIPTION_RESUME_ON_SUPPORTED, ControlType.CheckBox));
                group.AddNode(new IpeMotionNodePropertySetable("CommandTimeout", "CmdTimeout", Resources.PROPERTY_COMMAND_TIMEOUT, Resources.PROPERTY_DESCRIPTION_COMMAND_TIMEOUT));
                group.AddNode(new IpeMotionNodePropertySetable("WaitTimeAfterError", "WaitTimeAfterError", Resources.PROPERTY_WAIT_TIME_AFTER_ERROR, Resources.PROPERTY_DESCRIPTION_WAIT_TIME_AFTER_ERROR));
                group.AddNode(new IpeMotionNodePropertySetable("TimeStampSize", "TimeStampSize", Resources.PROPERTY_TIME_STAMP_SIZE, Resources.PROPERTY_DESCRIPTION_TIME_STAMP_SIZE));
                group.AddNode(new IpeMotionNodePropertySetable("TimeStampResolution", "TimeStampResolution", Resources.PROPERTY_TIME_STAMP_RESOLUTION, Resources.PROPERTY_DESCRIPTION_TIME_STAMP_RESOLUTION));
                group.AddNode(new IpeMotionNodePropertySetable("TimeStampTicks", "TimeStampTicks", Resources.PROPERTY_TIME_STAMP_TICKS, Resources.PROPERTY_DESCRIPTION_TIME_STAMP_TICKS));
                group.AddNode(new IpeMotionNodePropertySetable("TimeStampFixed", "TimeStampFixed", Resources.PROPERTY_TIME_STAMP_FIXED, Resources.PROPERTY_DESCRIPTION_TIME_STAMP_FIXED, ControlType.CheckBox));
                // The ECU group holds the bulk of the XCP slave parameters: DAQ limits, timing,
                // timestamp and optional command settings.
                propertySetProtocolXcpTcpFx.AddGroup(group);

                // ethernet settings
                group = new IpeMotionNodePropertyGroup(Resources.GROUP_ETHERNET, Resources.GROUP_ETHERNET);
                // The five Ethernet properties match the five keys blanked in KnownProperties,
                // while their own entries in this set remain.
                group.AddNode(new IpeMotionNodePropertySetable("DestinationIpAddress", "DestIpAddress", Resources.PROPERTY_DESTINATION_IP, Resources.PROPERTY_DESCRIPTION_DESTINATION_IP));
                group.AddNode(new IpeMotionNodePropertySetable("DestinationPort", "DestPort", Resources.PROPERTY_DESTINATION_PORT, Resources.PROPERTY_DESCRIPTION_DESTINATION_PORT));
                group.AddNode(new IpeMotionNodePropertySetable("HostName", "HostName", Resources.PROPERTY_HOST_NAME, Resources.PROPERTY_DESCRIPTION_HOST_NAME));
                group.AddNode(new IpeMotionNodePropertySetable("MediaType", "MediaType", Resources.PROPERTY_MEDIA_TYPE, Resources.PROPERTY_DESCRIPTION_MEDIA_TYPE));
                group.AddNode(new IpeMotionNodePropertySetable("SourceIpAddress", "SrcIpAddress", Resources.PROPERTY_SOURCE_IP, Resources.PROPERTY_DESCRIPTION_SOURCE_IP));
                propertySetProtocolXcpTcpFx.AddGroup(group);

                // converter settings
                group = new IpeMotionNodePropertyGroup(Resources.GROUP_IXXAT_CCM, Resources.GROUP_IXXAT_CCM);
                // These names match the public ConverterVersion, XcpModuleVersion and
                // FirmwareFilePath properties of this class, not the lower-case storage keys they
                // use.
                group.AddNode(new IpeMotionNodePropertySetable("ConverterVersion", "ConverterVersion", Resources.PROPERTY_CONVERTER_VERSION, Resources.PROPERTY_DESCRIPTION_CONVERTER_VERSION, true));
                group.AddNode(new IpeMotionNodePropertySetable("XcpModuleVersion", "XcpModuleVersion", Resources.PROPERTY_XCP_MODULE_VERSION, Resources.PROPERTY_DESCRIPTION_XCP_MODULE_VERSION, true));
                group.AddNode(new IpeMotionNodePropertySetable("FirmwareFilePath", "FirmwareFilePath", Resources.PROPERTY_FIRMWARE_FILE_PATH, Resources.PROPERTY_DESCRIPTION_FIRMWARE_FILE_PATH, true));
                propertySetProtocolXcpTcpFx.AddGroup(group);

                // Init runs once, after all four groups are in place, so the set is complete
                // before any caller receives it.
                propertySetProtocolXcpTcpFx.Init();
            }

            // Returns the same cached set on every call and for every instance.
            return propertySetProtocolXcpTcpFx;
        }
        #endregion
    }
}
