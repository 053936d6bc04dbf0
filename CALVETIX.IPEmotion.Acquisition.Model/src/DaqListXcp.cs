/*
 * Models an XCP DAQ list as a node in the acquisition configuration tree. Its parameters live in
 * the node's value store under the string keys below; getters fall back to fixed defaults, and
 * most setters return early on an unchanged value and otherwise fire ConfiguredRtInit. EditPaste
 * handles two inputs: a pasted channel is wrapped in a newly created XCP signal, while a pasted
 * DaqListXcp has its parameters copied. Signals enter and leave through InsertSignal, AddSignal
 * and RemoveSignal. Option flags are read from the nearest ProtocolXcp ancestor's template. The
 * KnownProperties map and the GUI property set are static, built on first use and shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Encapsulates a DaqList for the XCP protocol.
    /// </summary>
    [Serializable]
    public class DaqListXcp : DaqList, IDaqListImporter, IXcpDaqList, IXcpDaqListImporter, IMalDaqListXcp, IXcpDaqTransLayer
    {
        #region Parameter names
        /// <summary>
        /// Keys under which the DAQ list parameters are kept in the node's value store;
        /// KnownProperties exposes most of them to callers by these names.
        /// </summary>
        private const string PARAMETER_EVENT_NUMBER = "eventNumber";
        private const string PARAMETER_EVENT_PRIORITY = "eventPriority";
        private const string PARAMETER_FIRST_PID = "firstPid";
        private const string PARAMETER_LIST_NUMBER = "listNumber";
        private const string PARAMETER_LIST_TYPE = "listType";
        private const string PARAMETER_MAX_ODT = "maxOdt";
        private const string PARAMETER_MAX_ODT_ENTRIES = "maxOdtEntries";
        private const string PARAMETER_PREDEFINED = "predefined";
        private const string PARAMETER_PRESCALER = "prescaler";
        private const string PARAMETER_EVENT_NUMBER_FIXED = "eventNumberFixed";
        private const string PARAMETER_DAQ_CONSISTENCY = "daqConsistency";
        private const string PARAMETER_ODT_FACTOR_QUEUE = "odtFactorQueue";
        private const string PARAMETER_ODT_ELEMEMT_LOAD = "odtElementLoad";
        #endregion

        /// <summary>
        /// Values the getters return while no value is stored under the matching key; defaultMaxOdt
        /// is also the upper bound that MaxOdtUi enforces.
        /// </summary>
        private const UInt16 defaultEventNumber = 0;
        private const byte defaultEventPriority = 0;
        private const byte defaultFirstPid = 0xFF;
        private const UInt16 defaultListNumber = 0;
        private const byte defaultListType = 0;
        private const byte defaultMaxOdt = 252;
        private const byte defaultMaxOdtEntries = 0xFF;
        private const byte defaultPrescaler = 1;

        /// <summary>
        /// Static, so it is filled on the first read of KnownProperties and then shared by every
        /// DaqListXcp instance.
        /// </summary>
        protected static Dictionary<string, string> commands;

        #region Methods

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DaqListXcp() : base() { }

        /// <summary>
        /// IDServer constructor.
        /// </summary>
        public DaqListXcp(IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// Allows a new child node to be pasted into the node.
        /// </summary>
        /// <param name="group">The type of the new node.</param>
        /// <returns>Boolean value indicating success or failure.</returns>
        public override bool CanPaste(GroupType group)
        {
            // Channels are accepted on top of whatever the base allows; EditPaste then turns away
            // channels that are not XCP signals.
            return base.CanPaste(group) || group == GroupType.Channel;
        }

        /// <summary>
        /// Performs the specified paste operation on the DAQ list. The method
        /// allows signals to be pasted into the DAQ list.
        /// </summary>
        /// <param name="sourceNode">The node to be pasted.</param>
        /// <param name="insertIndex">The index where the node is to be inserted.</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // Accept only signals
            if (sourceNode is Channel)
            {
                // A channel that does not implement IXcpSignal only produces a status message, and
                // nothing is inserted.
                if (!(sourceNode is IXcpSignal))
                {
                    AddStatusInformation(string.Format(Properties.Resources.ELEMENT_WRONG_TYPE, sourceNode.Name));

                    return;
                }

                // A Protocol ancestor is needed for the duplicate check below; without one the
                // paste ends silently.
                var protocol = GetAncestorWithType(typeof(Protocol)) as Protocol;

                if (protocol == null)
                    return;

                // A signal that the enclosing protocol already includes is not added a second
                // time, and the user gets a status message instead.
                if (protocol.IsSignalEcuIncluded(sourceNode as SignalEcu))
                {
                    AddStatusInformation(string.Format(Properties.Resources.SIGNAL_IN_PROTOCOL, sourceNode.Name));

                    return;
                }

                // The bus ancestor supplies the template from which the new signal is created;
                // without a bus the paste ends silently.
                var bus = GetAncestorWithType(typeof(MalConnectorBus)) as MalConnectorBus;

                if (bus == null)
                    return;

                // A fresh signal is built from the bus template rather than inserting the source
                // node itself; the source's settings are copied into it through the signal's own
                // EditPaste with index -1.
                var nodeCreator = new AcquisitionNodeCreator(bus.MalTemplate, documentIdServer);
                var newSignal = nodeCreator.CreateXcpSignal();

                if (newSignal == null)
                    return;

                ((SignalXcp)newSignal).Parent = this;
                ((SignalXcp)newSignal).EditPaste(sourceNode, -1);
                // Passing false makes InsertSignal treat the signal as new, so it is initialised,
                // recorded, registered with the configuration and announced as Created.
                InsertSignal(insertIndex, newSignal, false);
                // The fill level is recalculated once the new signal occupies space in the list.
                UpdateFillLevelStatus();
            }
            else
            {
                // Nodes that are neither channels nor XCP DAQ lists go straight to the base paste
                // with no further handling here.
                DaqListXcp src = sourceNode as DaqListXcp;
                if (null == src)
                {
                    base.EditPaste(sourceNode, insertIndex);
                    return;
                }

                // Each assignment goes through its property setter, so only values that differ are
                // stored and each change raises ConfiguredRtInit.
                try
                {
                    DaqType = src.DaqType;
                    EventNo = src.EventNo;
                    EventPriority = src.EventPriority;
                    FirstPid = src.FirstPid;
                    ListNo = src.ListNo;
                    MaxOdt = src.MaxOdt;
                    MaxOdtEntries = src.MaxOdtEntries;
                    IsPredefined = src.IsPredefined;
                    Prescaler = src.Prescaler;
                    DaqConsistency = src.DaqConsistency;
                }
                catch (Exception e)
                {
                    // An exception from any setter stops the remaining assignments but is only
                    // logged, so the paste carries on.
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "CONFIGURATION", "Paste-DaqListXcp {0}: {1}", Name, e.ToString());
                }
                // The base paste and the fill level update run even when copying the parameters
                // above failed part way.
                base.EditPaste(sourceNode, insertIndex);
                UpdateFillLevelStatus();
            }
        }

        /// <summary>
        /// Determines whether this node can be deleted from the project tree.
        /// </summary>
        /// <returns>Boolean value that indicates whether this node can be deleted
        /// from the project tree.</returns>
        public override bool CanDelete()
        {
            // A list with no parent, or sitting directly under ProtocolXcp, can never be deleted;
            // every other case defers to the base rule.
            if (Parent == null || Parent is ProtocolXcp)
                return false;

            return base.CanDelete();
        }

        public override bool IsChannelLinkContainer()
        {
            // Being placed under MalServiceXcpOnEthernet is the only case that changes how
            // GetChildCountInfo counts children.
            return Parent is MalServiceXcpOnEthernet;
        }

        /// <summary>
        /// Returns the number of child info object combined with the own info object count.
        /// </summary>
        public override int GetChildCountInfo(int level)
        {
            // As a link container the direct child count is reported only up to a depth limit: 1
            // with no template, else the template's InfoLevel. Example: InfoLevel 2 gives
            // childList.Count for level 2 and 0 for level 3.
            if (IsChannelLinkContainer())
            {
                if (malTemplate == null)
                {
                    if (level <= 1)
                    {
                        return childList.Count;
                    }
                }
                else if (level <= malTemplate.InfoLevel)
                {
                    return childList.Count;
                }
                return 0;
            }
            else
            {
                return base.GetChildCountInfo(level);
            }
        }
        #endregion

        /// <summary>
        /// signalAlreadyExists true means an existing signal is only placed into the child list,
        /// skipping initialisation, the import record, MakeLoggerChannelsLocal, configuration
        /// registration and the Created event; RemoveSignal with signalWillBeReused true pairs with
        /// this.
        /// </summary>
        public void InsertSignal(int insertIndex, IXcpSignal signal, bool signalAlreadyExists)
        {
            if (!signalAlreadyExists)
            {
                // A new signal receives this list as parent before InitAfterCreation runs on it.
                signal.Parent = this;
                ((SignalXcp)signal).InitAfterCreation();

                // New signals are also recorded in importedSignalList, but only when that list
                // exists.
                if (importedSignalList != null)
                    importedSignalList.Add(signal);
            }

            // The cast assumes the signal also derives from AcquisitionNode.
            InsertChildAt(insertIndex, signal as AcquisitionNode);

            if (!signalAlreadyExists)
            {
                // Follow-up steps for a new signal run only after it is in the child list, and the
                // Created event is fired last, once registration is done.
                MakeLoggerChannelsLocal();

                if (Configuration != null)
                    Configuration.SetVariable(signal as Signal);

                ((SignalXcp)signal).FireNodeChange(ConfigurationActions.Created);
            }
        }

        public void AddSignal(IXcpSignal signal, bool signalAlreadyExists)
        {
            // Appends by using the current child count as the insert index.
            InsertSignal(childList.Count, signal, signalAlreadyExists);
        }

        #region IXcpDaqListImporter
        /// <summary>
        /// A new SignalList is built on every read; the loop casts each child to SignalXcp, so it
        /// relies on the list holding only XCP signals, unlike SignalXcpList, which filters by
        /// type.
        /// </summary>
        public ISignalList SignalList
        {
            get
            {
                SignalList signalList = new SignalList();

                foreach (SignalXcp signal in childList)
                    signalList.Add(signal);

                return signalList;
            }
        }

        /// <summary>
        /// When the signal will be reused, PrepareRemove is skipped so the same object can be
        /// inserted again through InsertSignal with signalAlreadyExists true.
        /// </summary>
        public void RemoveSignal(IXcpSignal signal, bool signalWillBeReused)
        {
            if (!signalWillBeReused)
                ((Signal)signal).PrepareRemove();

            RemoveChild(signal as AcquisitionNode);
        }

        /// <summary>
        /// Like the other parameter setters, an equal value returns before anything is stored or
        /// announced; EventNo is written with SetOrAddValue, while EventPriority, FirstPid,
        /// ListType, MaxOdt, MaxOdtEntries and Prescaler use SetOrAddRecordableValue.
        /// </summary>
        public UInt16 EventNo
        {
            // The unboxing cast needs a stored UInt16; the default constant has that type, so an
            // unset value reads as 0.
            get { return (UInt16)GetValue(PARAMETER_EVENT_NUMBER, defaultEventNumber); }
            set
            {
                if (value == EventNo)
                    return;

                SetOrAddValue(PARAMETER_EVENT_NUMBER, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public byte EventPriority
        {
            get { return (byte)GetValue(PARAMETER_EVENT_PRIORITY, defaultEventPriority); }
            set
            {
                if (value == EventPriority)
                    return;

                SetOrAddRecordableValue(PARAMETER_EVENT_PRIORITY, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public byte FirstPid
        {
            get { return (byte)GetValue(PARAMETER_FIRST_PID, defaultFirstPid); }
            set
            {
                if (value == FirstPid)
                    return;

                SetOrAddRecordableValue(PARAMETER_FIRST_PID, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public UInt16 ListNo
        {
            get { return (UInt16)GetValue(PARAMETER_LIST_NUMBER, defaultListNumber); }
            set
            {
                if (value == ListNo)
                    return;

                SetOrAddValue(PARAMETER_LIST_NUMBER, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public byte ListType
        {
            get { return (byte)GetValue(PARAMETER_LIST_TYPE, defaultListType); }
            set
            {
                if (value == ListType)
                    return;

                SetOrAddRecordableValue(PARAMETER_LIST_TYPE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// The setter itself does no range check; only MaxOdtUi rejects values above defaultMaxOdt.
        /// </summary>
        public byte MaxOdt
        {
            get { return (byte)GetValue(PARAMETER_MAX_ODT, defaultMaxOdt); }
            set
            {
                if (value == MaxOdt)
                    return;

                SetOrAddRecordableValue(PARAMETER_MAX_ODT, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public byte MaxOdtEntries
        {
            get { return (byte)GetValue(PARAMETER_MAX_ODT_ENTRIES, defaultMaxOdtEntries); }
            set
            {
                if (value == MaxOdtEntries)
                    return;

                SetOrAddRecordableValue(PARAMETER_MAX_ODT_ENTRIES, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Both accessors throw NotAvailableException, so this interface member cannot be used on
        /// this list.
        /// </summary>
        public UInt32 NoValueTimeout
        {
            get { throw new NotAvailableException(this, "NoValueTimeout"); }
            set { throw new NotAvailableException(this, "NoValueTimeout", value); }
        }

        /// <summary>
        /// The list serves as its own transport layer object because the class implements
        /// IXcpDaqTransLayer; assigning another one throws.
        /// </summary>
        public IXcpDaqTransLayer TransportLayer
        {
            get { return this; }
            set { throw new NotAvailableException(this, "TransportLayer", value); }
        }

        public byte Prescaler
        {
            get { return (byte)GetValue(PARAMETER_PRESCALER, defaultPrescaler); }
            set
            {
                if (value == Prescaler)
                    return;

                SetOrAddRecordableValue(PARAMETER_PRESCALER, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public bool IsPredefined
        {
            get { return (bool)GetValue(PARAMETER_PREDEFINED, false); }
            set
            {
                if (value == IsPredefined)
                    return;

                SetOrAddValue(PARAMETER_PREDEFINED, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Decided in this order: predefined gives false, DaqType equal to DaqList gives false, no
        /// ProtocolXcp ancestor gives true, otherwise true only when the protocol's DaqConfigType
        /// is 1. Example: not predefined, another type, DaqConfigType 0 gives false.
        /// </summary>
        public override bool IsDynamic
        {
            get
            {
                if (IsPredefined)
                    return false;

                if (DaqType == (byte)MalCommonTypes.DaqListType.DaqList)
                    return false;

                var protocol = GetAncestorWithType(typeof(ProtocolXcp)) as ProtocolXcp;
                if (protocol == null)
                    return true;

                return protocol.DaqConfigType == 1;
            }
            set
            {
            }
        }

        public bool IsFixedEventNumber
        {
            get { return (bool)GetValue(PARAMETER_EVENT_NUMBER_FIXED, false); }
            set
            {
                if (value == IsFixedEventNumber)
                    return;

                SetOrAddValue(PARAMETER_EVENT_NUMBER_FIXED, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public DaqConsistency DaqConsistency
        {
            // Stored as an int (see the setter) and cast back here; an unset value reads as
            // DaqConsistency.ODT.
            get { return (DaqConsistency)GetValue(PARAMETER_DAQ_CONSISTENCY, DaqConsistency.ODT); }
            set
            {
                if (value == DaqConsistency)
                    return;

                SetOrAddValue(PARAMETER_DAQ_CONSISTENCY, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Unlike SignalList, this filters children by type, so non-XCP children are skipped
        /// instead of failing a cast.
        /// </summary>
        public List<IMalSignalXcp> SignalXcpList
        {
            get
            {
                List<IMalSignalXcp> retval = new List<IMalSignalXcp>();
                foreach (AcquisitionNode node in childList)
                {
                    if (node is SignalXcp)
                    {
                        retval.Add(node as SignalXcp);
                    }
                }

                return retval;
            }
        }
        #endregion

        #region IMalDaqListXcp
        /// <summary>
        /// Gets a value indicating whether the DAQ list is valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Validity is worked out by DaqListFillLevelInfo from this list's current
                // contents.
                return DaqListFillLevelInfo.IsValid(this);
            }
        }

        /// <summary>
        /// Gets the maximal number of polling entries.
        /// </summary>
        public override int MaxPollingChannelCount
        {
            // Delegates to GetMaxPolllingChannelCount, which reads the limit from the template.
            get { return GetMaxPolllingChannelCount(); }
        }

        /// <summary>
        /// Gets a value indicating whether signals of the DAQ list can be combined.
        /// </summary>
        public override bool CanCombineSignals
        {
            get
            {
                // True only when a ProtocolXcp ancestor exists, has a template, and that
                // template's options carry OdtOptimization; CanSplitSignals follows the same
                // pattern with OdtSignalSplitting.
                var protocol = GetAncestorWithType(typeof(ProtocolXcp)) as MalNode;
                return protocol != null && protocol.MalTemplate != null && (protocol.MalTemplate.Options & TemplateOptions.OdtOptimization) != 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the bitmask of the signals is to be considered.
        /// </summary>
        public override bool ConsiderBitMask
        {
            get
            {
                var protocol = GetAncestorWithType(typeof(ProtocolXcp)) as MalNode;
                // Beyond the template flag, Settings.IgnoreBitMask being set turns bit mask
                // handling off.
                return protocol != null && protocol.MalTemplate != null && (protocol.MalTemplate.Options & TemplateOptions.BitMaskOptimization) != 0 && !Settings.IgnoreBitMask;
            }
        }

        /// <summary>
        /// Gets a value indicating whether signals of the DAQ list can be split if the data size
        /// exceeds the maximal possible data size.
        /// </summary>
        public override bool CanSplitSignals
        {
            get
            {
                var protocol = GetAncestorWithType(typeof(ProtocolXcp)) as MalNode;
                return protocol != null && protocol.MalTemplate != null && (protocol.MalTemplate.Options & TemplateOptions.OdtSignalSplitting) != 0;
            }
        }

        /// <summary>
        /// Null until SetCpuLoadDaq or SetCpuLoadStim assigns a copy; outside code cannot set these
        /// directly.
        /// </summary>
        public ICpuLoadConsumption CpuLoadDaq { get; private set; }

        public ICpuLoadConsumption CpuLoadStim { get; private set; }

        public double CpuLoadOdtFactorQueue
        {
            // The stored value is converted to double, so the getter
            // yields 0 until a value has been set.
            get { return Convert.ToDouble(GetValue(PARAMETER_ODT_FACTOR_QUEUE, 0)); }
            set
            {
                // Unchanged values are skipped, and unlike the DAQ parameters no change event is
                // fired here.
                if (value == CpuLoadOdtFactorQueue)
                    return;

                SetOrAddValue(PARAMETER_ODT_FACTOR_QUEUE, value);
            }
        }

        public double CpuLoadOdtElementLoad
        {
            // The stored value is converted to double, so the getter
            // yields 0 until a value has been set.
            get { return Convert.ToDouble(GetValue(PARAMETER_ODT_ELEMEMT_LOAD, 0)); }
            set
            {
                if (value == CpuLoadOdtElementLoad)
                    return;

                SetOrAddValue(PARAMETER_ODT_ELEMEMT_LOAD, value);
            }
        }

        /// <summary>
        /// Keeps a CpuLoadConsumption copy instead of the caller's object, so later changes to src
        /// are not seen; null clears the value. SetCpuLoadStim works the same way.
        /// </summary>
        public void SetCpuLoadDaq(ICpuLoadConsumption src)
        {
            if (src == null)
            {
                CpuLoadDaq = null;
                return;
            }

            CpuLoadDaq = new CpuLoadConsumption(src);
        }

        public void SetCpuLoadStim(ICpuLoadConsumption src)
        {
            if (src == null)
            {
                CpuLoadStim = null;
                return;
            }

            CpuLoadStim = new CpuLoadConsumption(src);
        }

        /// <summary>
        /// A plain auto-property, held only in memory rather than in the node's value store.
        /// </summary>
        public double CycleTime { get; set; }
        #endregion

        /// <summary>
        /// Looks for a MalSignalXcp child in the template and then for an Mcd7_MeasuredSignal
        /// child, returning its MaxCount; defaultStatusId is returned when there is no template or
        /// neither child is found.
        /// </summary>
        public override int GetMaxPolllingChannelCount()
        {
            if (malTemplate == null)
            {
                return defaultStatusId;
            }
            var xcpChild = malTemplate.FindTemplateChildFromClass(MalClassType.MalSignalXcp, false);
            if ( xcpChild == null )
            {
                xcpChild = malTemplate.FindTemplateChildFromClass(MalClassType.Mcd7_MeasuredSignal, false);
            }
            if (xcpChild == null)
            {
                return defaultStatusId;
            }
            else
            {
                return xcpChild.MaxCount;
            }
        }

        #region INodePropertySetProvider
        /// <summary>
        /// Determines whether the value of the specified property can be modified.
        /// </summary>
        /// <param name="propName">The property of interest.</param>
        /// <returns>A value indicating whether the property can be edited.</returns>
        public bool IsPropertyEditable(string propName)
        {
            // Name is always editable and SampleRate never, whatever the property set says.
            switch (propName)
            {
                case "Name": return true;
                case "SampleRate": return false;
            }

            // Other names are searched across all property groups; a match is editable only if it
            // is both visible and setable, and an unknown name gives false.
            IpeMotionNodePropertySet propSet = GetPropertySet();

            foreach (IpeMotionNodePropertyGroup gp in propSet.GroupList)
            {
                foreach (IpeMotionNodeProperty prop in gp.NodeList)
                {
                    if (prop.Name.Equals(propName))
                    {
                        return !prop.Hidden && prop.Setable;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a dictionary that maps the properties names to the methods names.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Built on first read from the base map plus the XCP keys, so base entries are
                // taken as they stand at that moment; the Add calls in the initializer throw if
                // the base map already holds one of these keys.
                if (commands == null)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties)
                    {
                        { PARAMETER_EVENT_NUMBER, "" },
                        { PARAMETER_EVENT_PRIORITY, "EventPriority" },
                        { PARAMETER_FIRST_PID, "FirstPid" },
                        { PARAMETER_LIST_NUMBER, "" },
                        { PARAMETER_LIST_TYPE, "ListType" },
                        { PARAMETER_MAX_ODT, "MaxOdt" },
                        { PARAMETER_MAX_ODT_ENTRIES, "MaxOdtEntries" },
                        { PARAMETER_PREDEFINED, "" },
                        { PARAMETER_PRESCALER, "Prescaler" },
                        { PARAMETER_EVENT_NUMBER_FIXED, "" },
                        { PARAMETER_DAQ_CONSISTENCY, "" }
                    };
                }

                return commands;
            }
        }

        private static IpeMotionNodePropertySet propertySetDaqListXcp;

        /// <summary>
        /// Gets the property sets that determines which parameters are visible
        /// in the GUI.
        /// </summary>
        /// <returns>The property set of the object.</returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // Built and initialised on the first call and then reused by every instance, so
            // changes to the groups apply to all DAQ lists.
            if (propertySetDaqListXcp == null)
            {
                propertySetDaqListXcp = new IpeMotionNodePropertySet("DaqListXcp");
                IpeMotionNodePropertyGroup group = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_DAQ_LIST, Properties.Resources.GROUP_DAQ_LIST);

                group.AddNode(new IpeMotionNodePropertySetable("DaqConsistency", "DaqConsistency", Properties.Resources.PROPERTY_DAQ_LIST_CONSISTENCY, Properties.Resources.PROPERTY_DESCRIPTION_DAQ_LIST_CONSISTENCY));
                group.AddNode(new IpeMotionNodeProperty("ListNumber", "ListNo", Properties.Resources.PROPERTY_LIST_NUMBER, Properties.Resources.PROPERTY_DESCRIPTION_LIST_NUMBER));
                group.AddNode(new IpeMotionNodeProperty("DaqType", Properties.Resources.PROPERTY_DAQ_TYPE, Properties.Resources.PROPERTY_DESCRIPTION_DAQ_TYPE));
                group.AddNode(new IpeMotionNodeProperty("IsPredefined", "IsPredefined", Properties.Resources.PROPERTY_PREDEFINED, Properties.Resources.PROPERTY_DESCRIPTION_PREDEFINED, ControlType.CheckBox));
                group.AddNode(new IpeMotionNodeProperty("IsDynamic", "IsDynamic", Properties.Resources.PROPERTY_IS_DYNAMIC, Properties.Resources.PROPERTY_DESCRIPTION_IS_DYNAMIC, ControlType.CheckBox));
                group.AddNode(new IpeMotionNodeProperty("FillLevel", "FillLevel", Properties.Resources.PROPERTY_FILL_LEVEL, Properties.Resources.PROPERTY_DESCRIPTION_FILL_LEVEL, ControlType.Label));
                group.AddNode(new IpeMotionNodeProperty("Free64BitSignalCount", Properties.Resources.PROPERTY_SPACE_LEFT_FOR_64_BIT_SIGNALS, Properties.Resources.PROPERTY_DESCRIPTION_SPACE_LEFT_SIGNALS));
                group.AddNode(new IpeMotionNodeProperty("Free32BitSignalCount", Properties.Resources.PROPERTY_SPACE_LEFT_FOR_32_BIT_SIGNALS, Properties.Resources.PROPERTY_DESCRIPTION_SPACE_LEFT_SIGNALS));
                group.AddNode(new IpeMotionNodeProperty("Free16BitSignalCount", Properties.Resources.PROPERTY_SPACE_LEFT_FOR_16_BIT_SIGNALS, Properties.Resources.PROPERTY_DESCRIPTION_SPACE_LEFT_SIGNALS));
                group.AddNode(new IpeMotionNodeProperty("Free8BitSignalCount", Properties.Resources.PROPERTY_SPACE_LEFT_FOR_8_BIT_SIGNALS, Properties.Resources.PROPERTY_DESCRIPTION_SPACE_LEFT_SIGNALS));
                group.AddNode(new IpeMotionNodeProperty("EventNumber", "EventNo", Properties.Resources.PROPERTY_EVENT_NUMBER, Properties.Resources.PROPERTY_DESCRIPTION_EVENT_NUMBER));
                group.AddNode(new IpeMotionNodePropertySetable("IsFixedEventNumber", "IsFixedEventNumber", Properties.Resources.PROPERTY_IS_EVENT_NUMBER_FIXED, Properties.Resources.PROPERTY_DESCRIPTION_IS_EVENT_NUMBER_FIXED, ControlType.CheckBox));
                group.AddNode(new IpeMotionNodePropertySetable("EventPriority", Properties.Resources.PROPERTY_EVENT_PRIORITY, Properties.Resources.PROPERTY_DESCRIPTION_EVENT_PRIORITY));
                group.AddNode(new IpeMotionNodePropertySetable("FirstPid", Properties.Resources.PROPERTY_FIRST_PID, Properties.Resources.PROPERTY_DESCRIPTION_FIRST_PID));
                group.AddNode(new IpeMotionNodePropertySetable("ListType", Properties.Resources.PROPERTY_LIST_TYPE, Properties.Resources.PROPERTY_DESCRIPTION_LIST_TYPE));
                // The MaxOdt row is bound to MaxOdtUi, so edits from the GUI pass through its
                // range check before reaching MaxOdt.
                group.AddNode(new IpeMotionNodePropertySetable("MaxOdt", "MaxOdtUi", Properties.Resources.PROPERTY_MAX_ODT, Properties.Resources.PROPERTY_DESCRIPTION_MAX_ODT));
                group.AddNode(new IpeMotionNodePropertySetable("MaxOdtEntries", Properties.Resources.PROPERTY_MAX_ODT_ENTRY, Properties.Resources.PROPERTY_DESCRIPTION_MAX_ODT_ENTRY));
                group.AddNode(new IpeMotionNodePropertySetable("Prescaler", Properties.Resources.PROPERTY_PRESCALER, Properties.Resources.PROPERTY_DESCRIPTION_PRESCALER));
                // IsPropertyEditable reports SampleRate as not editable regardless of this entry.
                group.AddNode(new IpeMotionNodePropertySetable("SampleRate", "SampleRate", Properties.Resources.SAMPLE_RATE, Properties.Resources.PROPERTY_DESCRIPTION_SAMPLE_RATE, true));

                propertySetDaqListXcp.AddGroup(group);
                propertySetDaqListXcp.Init();
            }

            return propertySetDaqListXcp;
        }
        #endregion

        #region Properties
        public byte MaxOdtUi
        {
            get { return MaxOdt; }
            set
            {
                // Example: 253 throws with a message giving the range 0 to 252, while 252 is
                // passed on to MaxOdt.
                if (value > defaultMaxOdt)
                {
                    throw new ParameterValueInvalidException(string.Format(Properties.Resources.VALUE_OUT_OF_RANGE, 0, defaultMaxOdt));
                }

                MaxOdt = value;
            }
        }

        public override string FillLevel
        {
            get
            {
                // Dynamic lists show a fixed resource text instead of the fill level the base
                // class works out.
                if (IsDynamic)
                {
                    return Properties.Resources.DAQ_LIST_FILL_LEVEL_NOT_INCALCULABLE;
                }
                return base.FillLevel;
            }
        }

        #endregion

        /// <summary>
        /// The packed mode values use literal keys that KnownProperties does not list, and their
        /// setters neither skip equal values nor fire a change event.
        /// </summary>
        public bool DaqPackedModeSupported
        {
            get { return (bool)GetValue("daqPackedModeSupported", false); }
            set { SetOrAddValue("daqPackedModeSupported", value); }
        }

        public bool DaqPackedModeMandatory
        {
            get { return (bool)GetValue("daqPackedModeMandatory", false); }
            set { SetOrAddValue("daqPackedModeMandatory", value); }
        }

        public DaqPackedModeGroupedBy DaqPackedModeGroupedBy
        {
            get { return (DaqPackedModeGroupedBy)GetValue("daqPackedModeGroupedBy", DaqPackedModeGroupedBy.ELEMENT_GROUPED); }
            // The enum is stored as the enum value itself, unlike DaqConsistency, which is stored
            // as an int.
            set { SetOrAddValue("daqPackedModeGroupedBy", value); }
        }

        public DaqPackedModeTimeStampType DaqPackedModeTimeStampType
        {
            get { return (DaqPackedModeTimeStampType)GetValue("daqPackedModeTimeStampType", DaqPackedModeTimeStampType.STS_LAST); }
            set { SetOrAddValue("daqPackedModeTimeStampType", value); }
        }

        public ushort DaqPackedModeSampleCount
        {
            get { return (ushort)GetValue("daqPackedModeSampleCount", (ushort)0); }
            set { SetOrAddValue("daqPackedModeSampleCount", value); }
        }

        public ushort[] DaqPackedModeSampleCountValues
        {
            // While unset, every read returns a new empty array.
            get { return (ushort[])GetValue("daqPackedModeSampleCountValues", new ushort[0]); }
            set { SetOrAddValue("daqPackedModeSampleCountValues", value); }
        }
    }

    /// <summary>
    /// Fixed snapshot of another ICpuLoadConsumption; its values have private setters and are only
    /// assigned in the constructor.
    /// </summary>
    public class CpuLoadConsumption : ICpuLoadConsumption
    {
        public double CpuLoadDaqFactor { get; private set; }

        public double CpuLoadOdtFactorDaq { get; private set; }

        public double CpuLoadOdtEntryFactor { get; private set; }
        public IDictionary<UInt16, double> OdtEntrySizeFactorTable { get; private set; }

        public CpuLoadConsumption(ICpuLoadConsumption src)
        {
            CpuLoadDaqFactor = src.CpuLoadDaqFactor;
            CpuLoadOdtFactorDaq = src.CpuLoadOdtFactorDaq;
            CpuLoadOdtEntryFactor = src.CpuLoadOdtEntryFactor;
            // The table is rebuilt entry by entry, so the copy does not share src's dictionary;
            // src and its table must not be null.
            OdtEntrySizeFactorTable = new Dictionary<UInt16, double>();
            foreach (UInt16 key in src.OdtEntrySizeFactorTable.Keys)
                OdtEntrySizeFactorTable.Add(key, src.OdtEntrySizeFactorTable[key]);
        }
    }
}
