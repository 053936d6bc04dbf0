/*
 * Models a GM-LAN protocol node in the acquisition setup tree and keeps its settings, from timing
 * and free PID/DPID ranges to request and response CAN ids. Each setting property reads its value
 * through GetValue with a string key and a typed default. Its setter returns early when the value
 * is unchanged; otherwise it stores the value with SetOrAddRecordableValue and fires a
 * ConfiguredRtInit node change. The script command dictionary and the property set are static
 * caches, built on first use and then shared by every instance. Transmission classes and GM-LAN
 * signals are children of the node and are read back by filtering the child list.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ProtocolGmLan : Protocol, IGmLanProtocol, IMalProtcolGmLan
    {
        #region Constants

        // Constants for internal parameter handling (use indirectly by used functions for read/write values)
        private const string PARAMETER_VERSION = "version";
        /// <summary>
        /// These keys name the stored entries that the setting properties read and write, so
        /// changing a key string changes which stored entry a property uses.
        /// </summary>
        private const string PARAMETER_MODE = "mode";

        private const string PARAMETER_ADDRESSING_MODE = "addressingMode";

        private const string PARAMETER_RESPONSE_TIMEOUT = "responseTimeout";
        private const string PARAMETER_EXT_RESPONSE_TIMEOUT = "extResponseTimeoutMs";
        private const string PARAMETER_NO_MISSING_RESPONSE = "noMissingResponseForReInit";
        private const string PARAMETER_REQUEST_DELAY = "requestDelayMs";
        private const string PARAMETER_MEMORY_ADDRESS_SIZE = "memoryAddressSizeInBytes";

        private const string PARAMETER_FREE_PID_RANGE_MIN = "freePidRangeMin";
        private const string PARAMETER_FREE_PID_RANGE_MAX = "freePidRangeMax";
        private const string PARAMETER_FREE_DPID_RANGE_MIN = "freeDpidRangeMin";
        private const string PARAMETER_FREE_DPID_RANGE_MAX = "freeDpidRangeMax";
        private const string PARAMETER_MAX_PID_IN_REQUEST = "maxPidInRequest";
        private const string PARAMETER_MAX_DPID_IN_REQUEST = "maxDpidInRequest";

        private const string PARAMETER_PHYSICAL_REQUEST_CAN_ID = "physicalRequestCanId";
        private const string PARAMETER_USDT_RESPONSE_CAN_ID = "usdtResponseCanId";
        private const string PARAMETER_UUDT_RESPONSE_CAN_ID = "uudtResponseCanId";

        /// <summary>
        /// Each getter unboxes the object from GetValue straight to its property type, for example
        /// (byte) for MemoryAddressSizeInBytes. Keep each default's type identical to its
        /// property's type, because unboxing a boxed int with (uint) throws InvalidCastException.
        /// </summary>
        private const int defaultVersion = 1;
        private const int defaultMode = 1;
        private const uint defaultAddressingMode = 1;
        private const uint defaultResponseTimeout = 150;
        private const uint defaultExtendedResponseTimeout = 5100;
        private const uint defaultNumberMissingRespone = 1;
        private const uint defaultRequestDelay = 0;
        private const byte defaultMemoryAddressSize = 3;
        /// <summary>
        /// The free PID range defaults to 3001 through 3500, as the side comments state.
        /// </summary>
        private const ushort defaultFreePidRangeMin = 0x0BB9;               //3001
        private const ushort defaultFreePidRangeMax = 0x0DAC;               //3500
        /// <summary>
        /// The free DPID range defaults to 240 through 254.
        /// </summary>
        private const byte defaultFreeDpidRangeMin = 0xF0;                  //240
        private const byte defaultFreeDpidRangeMax = 0xFE;                  //254
        private const uint defaultMaxPidInRequest = 15;
        private const uint defaultMaxDpidInRequest = 5;
        /// <summary>
        /// These three default CAN ids are returned until a value is stored under their keys,
        /// either through the setters or through EditPaste.
        /// </summary>
        private const uint defaultPhysicalRequestCanId = 0x251;
        private const uint defaultUsdtResponseCanId = 0x651;
        private const uint defaultUudtResponseCanId = 0x551;

        #endregion

        #region Static fields

        /// <summary>
        /// Shared by all instances. KnownProperties fills it on the first read and returns the same
        /// object from then on.
        /// </summary>
        private static Dictionary<string, string> commands;
        /// <summary>
        /// Set to true once commands has been filled, so later reads of KnownProperties skip the
        /// build.
        /// </summary>
        private static bool commandListInited;
        /// <summary>
        /// Built by the first GetPropertySet call and returned to every later caller from any
        /// instance.
        /// </summary>
        private static IpeMotionNodePropertySet propertySetProtocolGmLan;

        #endregion

        #region Constructors

        public ProtocolGmLan()
        { }
        /// <summary>
        /// Passes the id server on to the base Protocol constructor and adds nothing else.
        /// </summary>
        public ProtocolGmLan(IDServer idServer)
            : base(idServer)
        {}

        #endregion

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                // Identifies this node as the GM-LAN MAL protocol type.
                return AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL_GM_LAN;
            }
        }

        /// <summary>
        /// Return the value where the IProtocolGmLan interface should appear in the tree view.
        /// </summary>
        public override int ShownInSetupTree()
        {
            return 29;
        }
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base part is pasted first. The GM-LAN settings below are copied only when the
            // source is also a ProtocolGmLan, because the as cast yields null for any other node
            // type.
            base.EditPaste(sourceNode, insertIndex);
            var source = sourceNode as ProtocolGmLan;
            if (source == null)
                return;
            // Each assignment goes through its setter. A value equal to the current one is
            // skipped, and every changed value fires its own ConfiguredRtInit change.
            try
            {
                PhysicalRequestCanId = source.PhysicalRequestCanId;
                UsdtResponseCanId = source.UsdtResponseCanId;
                UudtResponseCanId = source.UudtResponseCanId;
                AddressingMode = source.AddressingMode;
                MemoryAddressSizeInBytes = source.MemoryAddressSizeInBytes;
                Version = source.Version;
                Mode = source.Mode;
                RequestDelayMs = source.RequestDelayMs;
                ResponseTimeoutMs = source.ResponseTimeoutMs;
                ExtResponseTimeoutMs = source.ExtResponseTimeoutMs;

                NoMissingResponseForReInit = source.NoMissingResponseForReInit;
                FreePidRangeMin = source.FreePidRangeMin;
                FreePidRangeMax = source.FreePidRangeMax;
                FreeDpidRangeMin = source.FreeDpidRangeMin;
                FreeDpidRangeMax = source.FreeDpidRangeMax;
                MaxPidInRequest = source.MaxPidInRequest;
                MaxDpidInRequest = source.MaxDpidInRequest;

            }
            catch (Exception ex)
            {
                // If one copy throws, the settings assigned before it keep their new values and
                // the rest keep their old ones. The error is only traced and is not rethrown.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "CONFIGURATION", "Paste-ProtocolGmLan {0}: {1}", Name, ex.ToString());
            }
        }

        /// <summary>
        /// Compare the current object with the specified other object.
        /// And create a new entry in differenceList for each new difference.
        /// </summary>
        public override void CompareNode(IpeMotionNode compareNode, List<NodeDifference> differenceList)
        {
            base.CompareNode(compareNode, differenceList);
            var comp = compareNode as ProtocolGmLan;
            if (comp == null) return;
        }

        /// <summary>
        /// Delete a child node.
        /// The node may be the last EcuProtocol object of the Ecu and therefore the
        /// Ecu must be removed. In this case it is better to delete the higher level
        /// object to make the undo mechanism easier to implement.
        /// </summary>
        /// <param name="node">the object to remove</param>
        /// <param name="checkCanDelete">if true the method CanDeleteChildNode will be used to check whether there are node dependencies</param>
        public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
        {
            // The normal delete runs when the parent is not an Ecu or when more than one child
            // remains. Otherwise, with one child under an Ecu parent, the Ecu removes this whole
            // protocol node instead of the child. In that case the node argument is not used and
            // checkCanDelete is always passed as true.
            if ((parent is Ecu) == false || childList.Count > 1)
            {
                base.DeleteChildNode(node, checkCanDelete);
                return;
            }

            // Delete the Node including this incl. the subnodes
            ((Ecu)parent).DeleteChildNode(this, true);
        }

        #region IConflictCheckable members
        /// <summary>
        /// Adds nothing to the list, so this node contributes no CAN ids to conflict checks.
        /// </summary>
        public override void GetCanIdsForConflictCheck(List<ProtocolRessource> canIdsForCheck)
        {
        }
        #endregion

        public bool IsPropertyEditable(string propName)
        {
            // BaudRate is accepted before the search, although the property set built in
            // GetPropertySet has no entry of that name.
            if (propName == "BaudRate")
                    return true;

            // Find the specified property
            var ps = GetPropertySet();
            // Searches the cached property set group by group. The first entry whose Name matches
            // exactly, case-sensitive, decides the result: editable only when it is visible and
            // setable. Names missing from the set give false. Version, Mode and AddressingMode are
            // not added in GetPropertySet, so they would reach the false at the end.
            foreach (var pg in ps.GroupList)
            {
                foreach (var p in pg.NodeList)
                {
                    if (p.Name.Equals(propName))
                        return !p.Hidden && p.Setable;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a dictionary of all script commands of the node.
        /// This method is SCRIPT relevant.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The first read copies whichever dictionary the base class returns and adds one
                // extra entry. Dictionary.Add throws ArgumentException if the base dictionary
                // already holds the addressingMode key.
                if (ProtocolGmLan.commandListInited == false)
                {
                    ProtocolGmLan.commands = new Dictionary<string, string>(base.KnownProperties);

                    commands.Add(ProtocolGmLan.PARAMETER_ADDRESSING_MODE, "AddressingMode");

                    ProtocolGmLan.commandListInited = true;
                }
                // Every caller receives the same static dictionary, so a change made through the
                // returned reference is seen by all nodes.
                return ProtocolGmLan.commands;
            }
        }

        /// <summary>
        /// turns the hierarchy of this object into VBScriptCode - the hierarchy resembles the one in IpeMotion
        /// </summary>
        /// <returns></returns>
        public override string HierarchieToScriptCode()
        {
            // Returns an empty string when there is no parent, when the script language is not
            // VBScript, or when the parent yields an empty path. Otherwise ".ProtocolGmLan" is
            // appended to the parent's path, so a parent path P becomes P.ProtocolGmLan. The
            // parent must implement IMacroRecording, or the cast throws InvalidCastException.
            string result = string.Empty;

            // Node hierarchy to script code
            var node = Parent;
            if (node != null)
            {
                var language = ScriptRecorder.Language;
                if (language == ScriptLanguage.VBScript)
                {
                    result = ((IMacroRecording)node).HierarchieToScriptCode();
                    if (result.Length > 0)
                        result = result + ".ProtocolGmLan";
                }
            }
            return result;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Produces no VBScript for any command on this node.
            return String.Empty;
        }

        public void AddTransmissionClass(ITransmissionClass transmissionClass)
        {
            // Added transmission classes become children and are then listed by
            // TransmissionClassList.
            AddChild(transmissionClass);
        }
        #region Implementation of IProtocolGmLan
       
        /// <summary>
        /// Version
        /// </summary>
        public int Version
        {
            // If nothing is stored under the key, GetValue is handed defaultVersion, an int, which
            // matches the int cast.
            get { return (int)GetValue(PARAMETER_VERSION, defaultVersion); }
            set
            {
                // Comparing with the current value first means that assigning an equal value
                // records nothing and fires no change.
                if (value == Version)
                    return;
                SetOrAddRecordableValue(PARAMETER_VERSION, value);
                // Fired only after the value is stored, so listeners see the new value.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Mode
        /// </summary>
        public int Mode
        {
            get { return (int)GetValue(PARAMETER_MODE, defaultMode); }
            set
            {
                if (value == Mode)
                    return;
                SetOrAddRecordableValue(PARAMETER_MODE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

    /// <summary>
    /// Physical or functional addressing mode
    /// </summary>
    public uint AddressingMode
    {
        // This is the only setting that KnownProperties exposes to scripts, under the key
        // addressingMode.
        get { return (uint)GetValue(PARAMETER_ADDRESSING_MODE, defaultAddressingMode); }
        set
        {
            if (value == AddressingMode)
                return;

            SetOrAddRecordableValue(PARAMETER_ADDRESSING_MODE, value);
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }
    }

        /// <summary>
        /// Response timeout in ms
        /// </summary>
        public uint ResponseTimeoutMs
        {
            // Defaults to 150 when nothing is stored.
            get { return (uint)GetValue(PARAMETER_RESPONSE_TIMEOUT, defaultResponseTimeout); }
            set
            {
                if (value == ResponseTimeoutMs)
                    return;
                SetOrAddRecordableValue(PARAMETER_RESPONSE_TIMEOUT, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Extended Response timeout in ms
        /// </summary>
        public uint ExtResponseTimeoutMs
        {
            // Defaults to 5100 when nothing is stored.
            get { return (uint)GetValue(PARAMETER_EXT_RESPONSE_TIMEOUT, defaultExtendedResponseTimeout); }
            set
            {
                if (value == ExtResponseTimeoutMs)
                    return;
                SetOrAddRecordableValue(PARAMETER_EXT_RESPONSE_TIMEOUT, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Number of missing response
        /// </summary>
        public uint NoMissingResponseForReInit
        {
            // Defaults to 1 when nothing is stored.
            get { return (uint)GetValue(PARAMETER_NO_MISSING_RESPONSE, defaultNumberMissingRespone); }
            set
            {
                if (value == NoMissingResponseForReInit)
                    return;
                SetOrAddRecordableValue(PARAMETER_NO_MISSING_RESPONSE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Request delay in ms
        /// </summary>
        public uint RequestDelayMs
        {
            // Defaults to 0, meaning no delay value has been stored.
            get { return (uint)GetValue(PARAMETER_REQUEST_DELAY, defaultRequestDelay); }
            set
            {
                if (value == RequestDelayMs)
                    return;
                SetOrAddRecordableValue(PARAMETER_REQUEST_DELAY, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Memory address size in bytes
        /// </summary>
        public byte MemoryAddressSizeInBytes
        {
            // Both the stored value and the default are bytes, so the byte unboxing cast matches.
            // The default is 3.
            get { return (byte)GetValue(PARAMETER_MEMORY_ADDRESS_SIZE, defaultMemoryAddressSize); }
            set
            {
                if (value == MemoryAddressSizeInBytes)
                    return;
                SetOrAddRecordableValue(PARAMETER_MEMORY_ADDRESS_SIZE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// FreePidRangeMin
        /// </summary>
        public ushort FreePidRangeMin
        {
            // Reads and writes a ushort. The Min and Max range properties are stored
            // independently, and each setter compares the new value only with its own current
            // value.
            get { return (ushort)GetValue(PARAMETER_FREE_PID_RANGE_MIN, defaultFreePidRangeMin); }
            set
            {
                if (value == FreePidRangeMin)
                    return;
                SetOrAddRecordableValue(PARAMETER_FREE_PID_RANGE_MIN, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// FreePidRangeMax
        /// </summary>
        public ushort FreePidRangeMax
        {
            get { return (ushort)GetValue(PARAMETER_FREE_PID_RANGE_MAX, defaultFreePidRangeMax); }
            set
            {
                if (value == FreePidRangeMax)
                    return;
                SetOrAddRecordableValue(PARAMETER_FREE_PID_RANGE_MAX, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// FreeDpidRangeMin
        /// </summary>
        public byte FreeDpidRangeMin
        {
            // DPID range bounds are bytes, unlike the ushort PID bounds, so the byte unboxing cast
            // must match.
            get { return (byte)GetValue(PARAMETER_FREE_DPID_RANGE_MIN, defaultFreeDpidRangeMin); }
            set
            {
                if (value == FreeDpidRangeMin)
                    return;
                SetOrAddRecordableValue(PARAMETER_FREE_DPID_RANGE_MIN, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// FreeDpidRangeMax
        /// </summary>
       public byte FreeDpidRangeMax
        {
            get { return (byte)GetValue(PARAMETER_FREE_DPID_RANGE_MAX, defaultFreeDpidRangeMax); }
            set
            {
                if (value == FreeDpidRangeMax)
                    return;
                SetOrAddRecordableValue(PARAMETER_FREE_DPID_RANGE_MAX, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Max pids in one request
        /// </summary>
        public uint MaxPidInRequest
        {
            // Defaults to 15 when nothing is stored.
            get { return (uint)GetValue(PARAMETER_MAX_PID_IN_REQUEST, defaultMaxPidInRequest); }
            set
            {
                if (value == MaxPidInRequest)
                    return;
                SetOrAddRecordableValue(PARAMETER_MAX_PID_IN_REQUEST, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Max dpids in one request
        /// </summary>
        public uint MaxDpidInRequest
        {
            // Defaults to 5 when nothing is stored.
            get { return (uint)GetValue(PARAMETER_MAX_DPID_IN_REQUEST, defaultMaxDpidInRequest); }
            set
            {
                if (value == MaxDpidInRequest)
                    return;
                SetOrAddRecordableValue(PARAMETER_MAX_DPID_IN_REQUEST, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Physical request ID
        /// </summary>
        public uint PhysicalRequestCanId
        {
            // The three CAN id properties are shown as labels in the CAN group of GetPropertySet.
            get { return (uint)GetValue(PARAMETER_PHYSICAL_REQUEST_CAN_ID, defaultPhysicalRequestCanId); }
            set
            {
                if (value == PhysicalRequestCanId)
                    return;
                SetOrAddRecordableValue(PARAMETER_PHYSICAL_REQUEST_CAN_ID, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Usdt response ID
        /// </summary>
        public uint UsdtResponseCanId
        {
            get { return (uint)GetValue(PARAMETER_USDT_RESPONSE_CAN_ID, defaultUsdtResponseCanId); }
            set
            {
                if (value == UsdtResponseCanId)
                    return;
                SetOrAddRecordableValue(PARAMETER_USDT_RESPONSE_CAN_ID, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Uudt response ID
        /// </summary>
        public uint UudtResponseCanId
        {
            get { return (uint)GetValue(PARAMETER_UUDT_RESPONSE_CAN_ID, defaultUudtResponseCanId); }
            set
            {
                if (value == UudtResponseCanId)
                    return;
                SetOrAddRecordableValue(PARAMETER_UUDT_RESPONSE_CAN_ID, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Reading always gives null. Assigning only writes the value's text to the trace and
        /// stores nothing.
        /// </summary>
        public IDPIDList DPIDList
        {
            get { return null; }
            set
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "TEST", value.ToString());
            }
        }

        /// <summary>
        /// Behaves the same way as DPIDList: the getter returns null and the setter only traces.
        /// </summary>
        public IPIDList PIDList
        {
            get { return null; }
            set
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "TEST", value.ToString());
            }
        }

        public ITransmissionClassList TransmissionClassList
        {
            get
            { 
                // A new list is built on every read from the children implementing
                // ITransmissionClass, in child order. Changing the returned list does not change
                // the children.
                var transmissionClassListGmLan = new TransmissionClassListGmLan();
                foreach(IParamObject node in childList)
                {
                    if (node is ITransmissionClass)
                        transmissionClassListGmLan.Add(node as ITransmissionClass);
                }
                return transmissionClassListGmLan;
            }
            set
            {
                // Assigning a list only traces its text; the children are not replaced.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "TEST", value.ToString());
            }
        }

        /// <summary>
        /// Gets the signals attached to this node.
        /// </summary>
        public List<IMalSignalGmLan> SignalGmLanList
        {
            get
            {
                // Collects, in child order, the children whose runtime type is SignalGmLan or
                // derives from it. A new list is returned on every read.
                var signalList = new List<IMalSignalGmLan>();
                foreach (var internalNode in childList)
                {
                    if ((internalNode is SignalGmLan))
                        signalList.Add(internalNode as IMalSignalGmLan);
                }
                return signalList;
            }
        }

        public override string ProtocolTypeName
        {
            // This fixed name is the value of the ProtocolTypeName entry in the general property
            // group.
            get { return "GM-LAN"; }
        }

        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // The first call builds the set and later calls return the cached instance, so a
            // change here takes effect only for a set built after the change.
            if (propertySetProtocolGmLan != null) return propertySetProtocolGmLan;

            propertySetProtocolGmLan = new IpeMotionNodePropertySet("ProtocolGmLan");
            var group = new IpeMotionNodePropertyGroup(Resources.GROUP_GENERAL, Resources.GROUP_GENERAL);
            // The general group holds only the protocol type name.
            group.AddNode(new IpeMotionNodeProperty("ProtocolTypeName", Resources.PROPERTY_PROTOCOL_TYPE, Resources.PROPERTY_PROTOCOL_TYPE));
            propertySetProtocolGmLan.AddGroup(group);

            group = new IpeMotionNodePropertyGroup(Resources.GROUP_CAN, Resources.GROUP_CAN);
            // The CAN group shows the three request and response ids with ControlType.Label.
            group.AddNode(new IpeMotionNodePropertySetable("PhysicalRequestCanId", "PhysicalRequestCanId", Resources.PROPERTY_PHYSICAL_REQUEST_CAN_ID, Resources.PROPERTY_PHYSICAL_REQUEST_CAN_ID, ControlType.Label));


            group.AddNode(new IpeMotionNodePropertySetable("UsdtResponseCanId", "UsdtResponseCanId", Resources.PROPERTY_USDT, Resources.PROPERTY_USDT, ControlType.Label));
            group.AddNode(new IpeMotionNodePropertySetable("UudtResponseCanId", "UudtResponseCanId", Resources.PROPERTY_UUDT, Resources.PROPERTY_UUDT, ControlType.Label));
            propertySetProtocolGmLan.AddGroup(group);

            group = new IpeMotionNodePropertyGroup(Resources.GROUP_TIMING, Resources.GROUP_TIMING);
            // The timing group holds the request delay, the two response timeouts and the
            // missing-response count.
            group.AddNode(new IpeMotionNodePropertySetable("RequestDelayMs", "RequestDelayMs", Resources.PROPERTY_REQUEST_DELAY, Resources.PROPERTY_DESCRIPTION_REQUEST_DELAY));
            group.AddNode(new IpeMotionNodePropertySetable("ResponseTimeoutMs", "ResponseTimeoutMs", Resources.PROPERTY_RESPONSE_TIMEOUT, Resources.PROPERTY_DESCRIPTION_RESPONSE_TIMEOUT));
            group.AddNode(new IpeMotionNodePropertySetable("ExtResponseTimeoutMs", Resources.PROPERTY_EXT_RESPONSE_TIMEOUT, Resources.PROPERTY_DESCRIPTION_EXT_RESPONSE_TIMEOUT));
            group.AddNode(new IpeMotionNodePropertySetable("NoMissingResponseForReInit", "NoMissingResponseForReInit", Resources.PROPERTY_NUMBER_MISSING_RESPONSE, Resources.PROPERTY_NUMBER_MISSING_RESPONSE));
            propertySetProtocolGmLan.AddGroup(group);

            // The range group edits the PID/DPID bounds, the per-request maxima and the memory
            // address size with ControlType.IntegerEdit.
            group = new IpeMotionNodePropertyGroup(Resources.RANGE, Resources.RANGE);
            group.AddNode(new IpeMotionNodePropertySetable("FreePidRangeMin", "FreePidRangeMin", Resources.PROPERTY_FREE_PID_RANGE_MIN, Resources.PROPERTY_FREE_PID_RANGE_MIN, ControlType.IntegerEdit));
            group.AddNode(new IpeMotionNodePropertySetable("FreePidRangeMax", "FreePidRangeMax", Resources.PROPERTY_FREE_PID_RANGE_MAX, Resources.PROPERTY_FREE_PID_RANGE_MAX, ControlType.IntegerEdit));
            group.AddNode(new IpeMotionNodePropertySetable("FreeDpidRangeMin", "FreeDpidRangeMin", Resources.PROPERTY_FREE_DPID_RANGE_MIN, Resources.PROPERTY_FREE_DPID_RANGE_MIN, ControlType.IntegerEdit));
            group.AddNode(new IpeMotionNodePropertySetable("FreeDpidRangeMax", "FreeDpidRangeMax", Resources.PROPERTY_FREE_DPID_RANGE_MAX, Resources.PROPERTY_FREE_DPID_RANGE_MAX, ControlType.IntegerEdit));
            group.AddNode(new IpeMotionNodePropertySetable("MaxPidInRequest", "MaxPidInRequest", Resources.PROPERTY_MAX_PID_IN_REQUEST, Resources.PROPERTY_MAX_PID_IN_REQUEST, ControlType.IntegerEdit));
            group.AddNode(new IpeMotionNodePropertySetable("MaxDpidInRequest", "MaxDpidInRequest", Resources.PROPERTY_MAX_DPID_IN_REQUEST, Resources.PROPERTY_MAX_DPID_IN_REQUEST, ControlType.IntegerEdit));
            group.AddNode(new IpeMotionNodePropertySetable("MemoryAddressSizeInBytes", "MemoryAddressSizeInBytes", Resources.PROPERTY_ADDRESS_SIZE, Resources.PROPERTY_ADDRESS_SIZE, ControlType.IntegerEdit));
            propertySetProtocolGmLan.AddGroup(group);

            // Init runs once, after all four groups have been added, just before the set is
            // returned.
            propertySetProtocolGmLan.Init();

            return propertySetProtocolGmLan;
        }
        #endregion Implementation of IProtocolGmLan
    }
}
