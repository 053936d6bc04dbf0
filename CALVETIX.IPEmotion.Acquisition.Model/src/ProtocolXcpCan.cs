/*
 * Models an XCP-on-CAN protocol node that keeps its master and slave CAN identifiers and a max-DLC
 * flag as named recordable values, using defaults when nothing is stored. Edits from the UI go
 * through the range-checking Ui properties, then through the plain setters, which skip unchanged
 * values, store the value and raise a runtime-init node change, and finally through a conflict
 * check on the enclosing MalConnectorBus. GetCanIdsForConflictCheck supplies that check with the
 * master, slave and per-DAQ-list identifiers. The property set and the script command dictionary
 * are built lazily once and are shared as static state by every instance.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// XCPonCAN protocol
    /// </summary>
    public class ProtocolXcpCan : ProtocolXcp, IXcpProtocolCan
    {
        #region [CONSTANTS]

        /// <summary>
        /// Parameter keys serve both as storage keys for GetValue/SetOrAddRecordableValue and as
        /// keys of the KnownProperties dictionary, so renaming one changes both the stored data and
        /// the script mapping.
        /// </summary>
        private const string PARAMETER_CAN_ID_MASTER = "canIdMaster";
        private const string PARAMETER_CAN_ID_SLAVE = "canIdSlave";
        private const string PARAMETER_MAX_DLC_REQUIRED = "maxDlcRequired";

        /// <summary>
        /// Returned when no identifier has been stored yet; 0 falls in the accepted standard range
        /// 0x000-0x7FF, so a fresh node passes the Ui range check.
        /// </summary>
        private const uint defaultCanIDMaster = 0;
        private const uint defaultCanIDSlave = 0;

        #endregion

        #region [FIELDS]

        /// <summary>
        /// Static, so one dictionary serves all instances; it stays null until KnownProperties is
        /// first read.
        /// </summary>
        private static Dictionary<string, string> commands;
        /// <summary>
        /// Static cache shared by every instance; it is filled on the first GetPropertySet call and
        /// never rebuilt.
        /// </summary>
        static IpeMotionNodePropertySet propertySetProtocolXcpCan = null;

        #endregion

        /// <summary>
        /// Ctor
        /// </summary>
        public ProtocolXcpCan()
        {
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public ProtocolXcpCan(IDServer idServer)
            : base(idServer)
        {
        }

        #region Public IpeMotionObject Interface

        /// <summary>
        /// Gets the icon value for the setup tree control
        /// </summary>
        /// <returns>int</returns>
        public override int ShownInSetupTree()
        {
            return (int)SetupTreeIconType.PROTOCOL_XCP_CAN;
        }
        /// <summary>
        /// Paste parameters TO node
        /// </summary>
        /// <param name="sourceNode">The source node</param>
        /// <param name="insertIndex">The destination index in the data pool</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base class copies its own parameters first; a source of any other node type
            // stops after that base copy.
            base.EditPaste(sourceNode, insertIndex);
            ProtocolXcpCan sourceProtocol = sourceNode as ProtocolXcpCan;
            if (sourceProtocol == null)
                return;

            // Each assignment runs a setter that records the value and fires a node change only if
            // it differs. An exception is logged and not rethrown, so values assigned before the
            // failure stay applied, e.g. master and slave copied but MaxDlcRequired not.
            try
            {
                // The plain setters are used, so pasted identifiers skip the Ui range validation
                // and no bus conflict check is triggered here.
                CanIDMaster = sourceProtocol.CanIDMaster;
                CanIDSlave = sourceProtocol.CanIDSlave;
                MaxDlcRequired = sourceProtocol.MaxDlcRequired;
            }
            catch (Exception exc)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "CONFIGURATION", "Paste-ProtocolXcpCan {0}: {1}", Name, exc.ToString());
            }
        }

        /// <summary>
        /// Provides a list of CAN id's used by xcp on can
        /// </summary>
        /// <param name="canIdsForCheck">List of ressources</param>
        public override void GetCanIdsForConflictCheck(List<ProtocolRessource> canIdsForCheck)
        {
            // Master and slave are always added, even when they still hold the default 0, so two
            // default nodes report the same identifier; duplicate detection is left to the caller
            // of this list.
            canIdsForCheck.Add(new ProtocolRessource(CanIDMaster, ProtocolTypes.XCPonCAN));
            canIdsForCheck.Add(new ProtocolRessource(CanIDSlave, ProtocolTypes.XCPonCAN));
            // Collects child DAQ lists of type DaqListXcpCan so that their identifiers take part
            // in the same conflict check.
            IParamObjectList daqList = base.GetChildListWithType(typeof(DaqListXcpCan), true);
            // The foreach casts each element to DaqListXcpCan, which matches the type the list was
            // requested with.
            foreach (DaqListXcpCan childDaqList in daqList)
            {
                // Every DAQ list of any other type contributes its CanID.
                if ((int)childDaqList.DaqType != 0xFE) //Stimulus DaqLists have no CanId
                    canIdsForCheck.Add(new ProtocolRessource(childDaqList.CanID, ProtocolTypes.XCPonCAN));
            }
        }
        #endregion

        #region Public IProtocolXcpCan

        /// <summary>
        /// Gets or sets the can id master
        /// </summary>
        /// <value>The can id master</value>
        public uint CanIDMaster
        {
            // GetValue returns an object that is unboxed to uint, so the stored value must be a
            // boxed uint; the setter stores a uint, which keeps this round trip valid.
            get { return (uint)GetValue(PARAMETER_CAN_ID_MASTER, defaultCanIDMaster); }
            set
            {
                //This value is serialized in XMLTranslator.WriteIpeObject, don't change this or the migration will fail
                if (value == CanIDMaster) //no changes
                    return;

                // Storing before FireNodeChange means observers reacting to ConfiguredRtInit
                // already read the new value; the early return above suppresses both the record
                // and the notification for an unchanged value.
                SetOrAddRecordableValue(PARAMETER_CAN_ID_MASTER, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the can id slave
        /// </summary>
        /// <value>The can id slave</value>
        public uint CanIDSlave
        {
            // Same storage and unboxing rule as CanIDMaster, under its own key and with its own
            // default.
            get { return (uint)GetValue(PARAMETER_CAN_ID_SLAVE, defaultCanIDSlave); }
            set
            {
                //This value is serialized in XMLTranslator.WriteIpeObject, don't change this or the migration will fail
                if (value == CanIDSlave) //no changes
                    return;

                SetOrAddRecordableValue(PARAMETER_CAN_ID_SLAVE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets whether the maximum DLC is required.
        /// </summary>
        /// <value>The max DLC required</value>
        ///<header column="MaxDlcRequired"
        /// text="$RESOURCE:PROPERTY_MAX_DLC_REQUIRED$" 
        /// description="$RESOURCE:PROPERTY_DESCRIPTION_MAX_DLC_REQUIRED$"
        /// control="CheckBox"
        /// />
        public bool MaxDlcRequired
        {
            // Defaults to false when the flag was never stored; the stored value must be a boxed
            // bool for this unbox to succeed.
            get { return (bool)GetValue(PARAMETER_MAX_DLC_REQUIRED, false); }
            set
            {
                //This value is serialized in XMLTranslator.WriteIpeObject, don't change this or the migration will fail
                if (value == MaxDlcRequired) //no changes
                    return;

                SetOrAddRecordableValue(PARAMETER_MAX_DLC_REQUIRED, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion

        /// <summary>
        /// Fixed name reported for this protocol; the general property group lists it under the
        /// name "ProtocolTypeName".
        /// </summary>
        public override string ProtocolTypeName
        {
            get { return "XCPonCAN"; }
        }
        #region [IIpeObjectMAL]

        /// <summary>
        /// "BaudRate" is reported editable even though no group in this property set contains it.
        /// Any other name is looked up in each group in order, the first exact, case-sensitive
        /// match decides, and a name that is not found yields false.
        /// </summary>
        public bool IsPropertyEditable(string propName)
        {
            if (propName == "BaudRate")
                return true;
            // The first call may build the shared static property set.
            IpeMotionNodePropertySet set = GetPropertySet();
            foreach (IpeMotionNodePropertyGroup group in set.GroupList)
            {
                foreach (IpeMotionNodeProperty prop in group.NodeList)
                {
                    // A property counts as editable only if it is both visible and settable.
                    if (prop.Name.Equals(propName))
                        return (prop.Hidden == false && prop.Setable);
                }
            }
            return false;
        }

        #endregion
        #region IIpeMotionObject Member

        /// <summary>
        /// static mail command list, \see IIpeObjectMAL\see IIpeMotionObject. 
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Built once by copying the base dictionary, so the base's entries are not
                // modified; Add throws ArgumentException if the base already holds one of these
                // keys.
                if (commands == null)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    // Each key maps a stored parameter to the script expression that reaches the
                    // same value through the IProtocolXCPonCAN interface.
                    commands.Add(PARAMETER_CAN_ID_MASTER, "GetInterface(\"IProtocolXCPonCAN\").CanIdMaster");
                    commands.Add(PARAMETER_CAN_ID_SLAVE, "GetInterface(\"IProtocolXCPonCAN\").CanIdSlave");
                    commands.Add(PARAMETER_MAX_DLC_REQUIRED, "GetInterface(\"IProtocolXCPonCAN\").MaxDlcRequired");
                }
                return commands;
            }
        }
        /// <summary>
        /// Provides the hierarchy of your IpeMotionNode as string
        /// </summary>
        /// <returns>
        /// A <see cref="System.String">String</see> containing the 
        /// Hierarchy to the root
        /// </returns>
        public override string HierarchieToScriptCode()
        {
            // Adds nothing of its own; the hierarchy string comes entirely from the base class.
            return base.HierarchieToScriptCode();
        }

        /// <summary>
        /// Erzeugt den VBScript-Code für den übergebenen Befehl
        /// </summary>
        /// <param name="command">Der Befehl (einer aus MalCommandList)</param>
        /// <param name="parameter">Die Parameter des Befehls</param>
        /// <returns>Der VBScript-Code</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Returns an empty string for every command and parameter, so this node contributes no
            // script code of its own.
            return string.Empty;
        }
        #endregion
        /// <summary>
        /// Liefere die PropertySet fuer den aktuellen Node
        /// </summary>
        /// <returns>Die property Set</returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // The static set is created on the first call only; later calls on any instance return
            // the same object.
            if (propertySetProtocolXcpCan == null)
            {
                propertySetProtocolXcpCan = new IpeMotionNodePropertySet("ProtocolXcpCan");

                // Three groups are added in order: general, ECU and CAN.
                IpeMotionNodePropertyGroup general = new IpeMotionNodePropertyGroup(Resources.GROUP_GENERAL, Resources.GROUP_GENERAL); 
                general.AddNode(new IpeMotionNodeProperty("ProtocolTypeName", Resources.PROPERTY_PROTOCOL_TYPE, Resources.PROPERTY_PROTOCOL_TYPE));
                general.AddNode(new IpeMotionNodePropertySetable("Version", "VersionUi", Resources.PROPERTY_VERSION, Resources.PROPERTY_DECRIPTION_PROTOCOL_VERSION));
                general.AddNode(new IpeMotionNodePropertySetable("TransportLayerVersion", "TransportLayerVersionUi", Resources.PROPERTY_TRANSPORT_LAYER_VERSION, Resources.PROPERTY_DESCRIPTION_TRANSPORT_LAYER_VERSION));
                general.AddNode(new IpeMotionNodePropertySetable("ByteOrder", "ByteOrderUi", Resources.PROPERTY_BYTE_ORDER, Resources.PROPERTY_DESCRIPTION_BYTE_ORDER));
                general.AddNode(new IpeMotionNodePropertySetable("SeedAndKey", "SeedAndKey", Resources.PROPERTY_SEED_AND_KEY, Resources.PROPERTY_DESCRIPTION_SEED_AND_KEY));

                propertySetProtocolXcpCan.AddGroup(general);

                IpeMotionNodePropertyGroup ecu = new IpeMotionNodePropertyGroup(Resources.GROUP_ECU, Resources.GROUP_ECU);
                ecu.AddNode(new IpeMotionNodePropertySetable("AddressGranularity", "AddressGranularity", Resources.PROPERTY_ADDRESS_GRANULARITY, Resources.PROPERTY_DESCRIPTION_ADDRESS_GRANULARITY));
                ecu.AddNode(new IpeMotionNodePropertySetable("AddrExtensionType", Resources.PROPERTY_ADDRESS_EXTENSION_TYPE, Resources.PROPERTY_DESCRIPTION_ADDRESS_EXTENSION_TYPE));
                ecu.AddNode(new IpeMotionNodeProperty("DaqConfigType", "DaqConfigType", Resources.PROPERTY_DAQ_CONFIG_TYPE, Resources.PROPERTY_DESCRIPTION_DAQ_CONFIG_TYPE));
                ecu.AddNode(new IpeMotionNodePropertySetable("GranularityOdtEntrySizeDaq", "GranularityOdtEntrySizeDaq", Resources.PROEPRTY_GRANULARITY_SIZE, Resources.PROPERTY_DESCRIPTION_GRANULARITY_ODT_SIZE_DAQ));
                ecu.AddNode(new IpeMotionNodePropertySetable("IdentificationFieldType", "IdentificationFieldType", Resources.PROPERTY_IDENTIFICATION_FIELD_TYPE, Resources.PROPERTY_DESCRIPTION_IDENTIFICATION_FIELD_TYPE));
                ecu.AddNode(new IpeMotionNodePropertySetable("InitSlave", "InitSlave", Resources.PROPERTY_INIT_SLAVE, Resources.PROPERTY_DESCRIPTION_INIT_SLAVE, ControlType.CheckBox, true));
                ecu.AddNode(new IpeMotionNodePropertySetable("SlaveInitData", "SlaveInitDataUi", Resources.PROPERTY_SLAVE_INIT_DATA, Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA, true));
                ecu.AddNode(new IpeMotionNodePropertySetable("SlaveInitDataAddress", "SlaveInitDataAddress", Resources.PROPERTY_SLAVE_INIT_DATA_ADDRESS, Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA_ADDRESS, ControlType.IntegerEdit, true));
                ecu.AddNode(new IpeMotionNodePropertySetable("SlaveInitDataAddressExtension", "SlaveInitDataAdrExtension", Resources.PROPERTY_SLAVE_INIT_DATA_ADDRESS_EXTENSION, Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA_ADDRESS_EXTENSION, ControlType.IntegerEdit, true));
                ecu.AddNode(new IpeMotionNodePropertySetable("MaxCto", "MaxCto", Resources.PROPERTY_MAX_CTO, Resources.PROPERTY_DESCRIPTION_MAX_CTO));
                ecu.AddNode(new IpeMotionNodePropertySetable("MaxDaq", "MaxDaq", Resources.PROPERTY_MAX_DAQ, Resources.PROPERTY_DESCRIPTION_MAX_DAQ));
                ecu.AddNode(new IpeMotionNodePropertySetable("MaxDto", "MaxDto", Resources.PROPERTY_MAX_DTO, Resources.PROPERTY_DESCRIPTION_MAX_DTO));
                ecu.AddNode(new IpeMotionNodePropertySetable("MaxEventChannel", "MaxEventChannel", Resources.PROPERTY_MAX_EVENT_CHANNEL, Resources.PROPERTY_DESCRIPTION_MAX_EVENT_CHANNEL));
                ecu.AddNode(new IpeMotionNodePropertySetable("MaxOdtEntrySizeDaq", "MaxOdtEntrySizeDaq", Resources.PROPERTY_MAX_ODT_ENTRY_SIZE_DAQ, Resources.PROPERTY_DESCRIPTION_MAX_ODT_ENTRY_SIZE_DAQ));
                ecu.AddNode(new IpeMotionNodePropertySetable("MinDaq", "MinDaq", Resources.PROPERTY_MIN_DAQ, Resources.PROPERTY_DESCRIPTION_MIN_DAQ));
                ecu.AddNode(new IpeMotionNodePropertySetable("OptimizationType", "OptimizationType", Resources.PROPERTY_OPTIMIZATION_TYPE, Resources.PROPERTY_DESCRIPTION_OPTIMIZATION_TYPE));
                ecu.AddNode(new IpeMotionNodePropertySetable("OptionalCommandList", "OptionalCmdListUi", Resources.PROPERTY_OPTIONAL_COMMAND_LIST, Resources.PROPERTY_DESCRIPTION_OPTIONAL_COMMAND_LIST));
                ecu.AddNode(new IpeMotionNodePropertySetable("OverloadIndicationType", Resources.PROPERTY_OVERLOAD_INDICATION_TYPE, Resources.PROPERTY_DESCRIPTION_OVERLOAD_INDICATION_TYPE));
                ecu.AddNode(new IpeMotionNodePropertySetable("PidOffSupported", "PidOffSupported", Resources.PROPERTY_PID_OFF_SUPPORTED, Resources.PROPERTY_DESCRIPTION_PID_OFF_SUPPORTED, ControlType.CheckBox));
                ecu.AddNode(new IpeMotionNodePropertySetable("PrescalerSupported", "PrescalerSupported", Resources.PROPERTY_PRESCALER_SUPPORTED, Resources.PROPERTY_DESCRIPTION_PRESCALER_SUPPORTED, ControlType.CheckBox));
                ecu.AddNode(new IpeMotionNodePropertySetable("ResumeOnSupported", "ResumeOnSupported", Resources.PROPERTY_RESUME_ON_SUPPORTED, Resources.PROPERTY_DESCRIPTION_RESUME_ON_SUPPORTED, ControlType.CheckBox));
                ecu.AddNode(new IpeMotionNodePropertySetable("CommandTimeout", "CmdTimeout", Resources.PROPERTY_COMMAND_TIMEOUT, Resources.PROPERTY_DESCRIPTION_COMMAND_TIMEOUT));
                ecu.AddNode(new IpeMotionNodePropertySetable("WaitTimeAfterError", "WaitTimeAfterError", Resources.PROPERTY_WAIT_TIME_AFTER_ERROR, Resources.PROPERTY_DESCRIPTION_WAIT_TIME_AFTER_ERROR));
                ecu.AddNode(new IpeMotionNodePropertySetable("TimeStampSize", "TimeStampSize", Resources.PROPERTY_TIME_STAMP_SIZE, Resources.PROPERTY_DESCRIPTION_TIME_STAMP_SIZE));
                ecu.AddNode(new IpeMotionNodePropertySetable("TimeStampResolution", "TimeStampResolution", Resources.PROPERTY_TIME_STAMP_RESOLUTION, Resources.PROPERTY_DESCRIPTION_TIME_STAMP_RESOLUTION));
                ecu.AddNode(new IpeMotionNodePropertySetable("TimeStampTicks", "TimeStampTicks", Resources.PROPERTY_TIME_STAMP_TICKS, Resources.PROPERTY_DESCRIPTION_TIME_STAMP_TICKS));
                ecu.AddNode(new IpeMotionNodePropertySetable("TimeStampFixed", "TimeStampFixed", Resources.PROPERTY_TIME_STAMP_FIXED, Resources.PROPERTY_DESCRIPTION_TIME_STAMP_FIXED, ControlType.CheckBox));

                propertySetProtocolXcpCan.AddGroup(ecu);

                IpeMotionNodePropertyGroup can = new IpeMotionNodePropertyGroup(Resources.GROUP_CAN, Resources.GROUP_CAN);
                // The CAN identifier entries name the Ui properties below as their second
                // argument; those are the ones that range-check input and run the bus conflict
                // check.
                can.AddNode(new IpeMotionNodePropertySetable("CanIDMaster", "CanIDMasterUi", Resources.PROPERTY_CAN_ID_MASTER, Resources.PROPERTY_DESCRIPTION_CAN_ID_MASTER, ControlType.CanIdEdit));
                can.AddNode(new IpeMotionNodePropertySetable("CanIDSlave", "CanIDSlaveUi", Resources.PROPERTY_CAN_ID_SLAVE, Resources.PROPERTY_DESCRIPTION_CAN_ID_SLAVE, ControlType.CanIdEdit));
                can.AddNode(new IpeMotionNodePropertySetable("MaxDlcRequired", "MaxDlcRequired", Resources.PROPERTY_MAX_DLC_REQUIRED, Resources.PROPERTY_DESCRIPTION_MAX_DLC_REQUIRED, ControlType.CheckBox));
                propertySetProtocolXcpCan.AddGroup(can);

                // Init runs only after all three groups have been added.
                propertySetProtocolXcpCan.Init();
            }
            return propertySetProtocolXcpCan;
        }

        public uint CanIDMasterUi
        {
            get 
            { 
                return CanIDMaster; 
            }
            set
            {
                // Extended Ids only in Range 0x80000000 - 0x9FFFFFFF or Standard Ids in Range 0x000 - 0x7FF allowed
                if (((value & 0x80000000) != 0) && (((value & 0x7FFFFFFF) >= 0x20000000)))    // Extended Id
                {
                    // Rejects extended IDs whose low 31 bits are at or above 0x20000000, e.g.
                    // 0xA0000000 gives 0x20000000 and is rejected, while 0x80000100 gives 0x100
                    // and is accepted.
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                else if ((value & 0x80000000)== 0 && (value >= 0x800))                       // Standard Id    
                {
                    // Without bit 31 the value is a standard ID, and it must stay below 0x800:
                    // 0x7FF is accepted, 0x800 throws. A thrown value leaves the stored identifier
                    // unchanged.
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE );
                }
             
                // Validation runs before this assignment, so an out-of-range value is never
                // stored; an unchanged value is not re-recorded here, but the conflict check below
                // still runs.
                CanIDMaster = value;
                // Duplicate Check also with observer
                MalConnectorBus connector = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
                // With no MalConnectorBus ancestor the value is still stored, but no conflict
                // check takes place.
                if (connector != null)
                    connector.CheckForConflicts();
            }
        }

        /// <summary>
        /// Applies the same extended/standard range rules and conflict check as CanIDMasterUi, but
        /// to the slave identifier.
        /// </summary>
        public uint CanIDSlaveUi
        {
            get
            { 
                return CanIDSlave; 
            }
            set
            {
                // Extended Ids only in Range 0x80000000 - 0x9FFFFFFF or Standard Ids in Range 0x000 - 0x7FF allowed
                if (((value & 0x80000000) != 0) && (((value & 0x7FFFFFFF) >= 0x20000000)))     // Extended Id
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                else if ((value & 0x80000000) == 0 && (value >= 0x800))                        // Standard Id
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
             
                // Reached only after both range checks pass; an unchanged value fires no node
                // change.
                CanIDSlave = value;
                // Duplicate Check also with observer
                MalConnectorBus connector = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
                // The bus check covers the node's master, slave and DAQ identifiers, so changing
                // one of them can reveal a clash with another.
                if (connector != null)
                    connector.CheckForConflicts();
            }

        }

        /// <summary>
        /// Stored under its own key with a default of 100.0, and unlike the CAN properties it has
        /// no entry in KnownProperties or in the property set.
        /// </summary>
        public double MaxBusLoad
        {
            // The stored value must be a boxed double, since a boxed value of another numeric type
            // would fail this unbox.
            get { return (double)GetValue("maxBusLoad", 100.0); }
            // No equality check and no node change: every assignment is recorded, and observers
            // are not notified.
            set { SetOrAddRecordableValue("maxBusLoad", value); }
        }
    }
}
