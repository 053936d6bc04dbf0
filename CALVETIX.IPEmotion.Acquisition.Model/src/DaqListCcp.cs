using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Mal instance to model a ccp, xcp daq list
    /// </summary>
    public class DaqListCcp : DaqList, ICcpDaqListImporter, IMalDaqListCcp
    {
        #region attribute names of dictionary

        private const string PARAMETER_CAN_ID = "canId";
        private const string PARAMETER_EVENT_NUMBER = "eventNumber";
        private const string PARAMETER_FIRST_PID = "firstPid";
        private const string PARAMETER_LIST_LENGTH = "listLength";
        private const string PARAMETER_LIST_NUMBER = "listNumber";

        #endregion

        #region defaults of parameters

        private const uint defaultCanId = 0;
        private const uint defaultEventNumber = 0;
        private const uint defaultFirstPid = 0xff;
        private const byte defaultListLength = 0xff;
        private const uint defaultListNumber = 0;

        #endregion

        #region constructor

        /// <summary>
        /// Standard constructor
        /// </summary>
        public DaqListCcp()
        {
            // do nothing, just for message catalog
        }

        /// <summary>
        /// Constructor with given parameters (used at cloning)
        /// </summary>
        /// <param name="idServer"></param>
        public DaqListCcp(IDServer idServer)
            : base(idServer)
        {
        }

        #endregion

        #region MalNode Overrides

        public override bool CanPaste(GroupType group)
        {
            if (base.CanPaste(group))
            {
                return true;
            }
            // Signals can be pasted in addition to whatever the base allows.
            return (group == GroupType.Channel);
        }

        /// <summary>
        /// Insert a node/signal of the given type into the model
        /// </summary>
        /// <param name="sourceNode">Source node (signal copy) to paste</param>
        /// <param name="insertIndex">Index to insert at. -1 results in insert at the end of the list</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            if (sourceNode is Channel)
            {
                // Only CCP signals are accepted. Other channels get a status message and are not
                // inserted.
                if (!(sourceNode is ICcpSignal))
                {
                    AddStatusInformation(String.Format(Properties.Resources.ELEMENT_WRONG_TYPE, sourceNode.Name));
                    return;
                }
                Protocol protocol = (Protocol)(GetAncestorWithType(typeof(Protocol)));
                if (protocol == null)
                {
                    return;
                }
                // A signal whose ECU signal is already in the protocol is rejected, so it is not
                // measured twice.
                if (protocol.IsSignalEcuIncluded((SignalEcu)sourceNode))
                {
                    AddStatusInformation(String.Format(Properties.Resources.SIGNAL_IN_PROTOCOL, sourceNode.Name));
                    return;
                }
                MalConnectorBus connectorBus = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
                if (connectorBus == null)
                {
                    return;
                }
                AcquisitionNodeCreator creator = new AcquisitionNodeCreator(connectorBus.MalTemplate, documentIdServer);
                // Characteristics throw, so that path is not available here.
                if (((ICcpSignal)sourceNode).SignalType == ImportedSignalType.Characteristic)
                {
                    throw new NotImplementedException("DaqListCcp.EditPaste for CHARACTERISTICs");
                }
                ICcpSignal signal = creator.CreateCcpSignal(((ICcpSignal)sourceNode).SignalType);
                if (signal == null)
                {
                    return;
                }
                ((SignalCcp)signal).Parent = this;
                ((SignalCcp)signal).EditPaste(sourceNode, -1);
                InsertSignal(insertIndex, signal, false);
                UpdateFillLevelStatus();
                return;
            }
            DaqListCcp sourceCcp = sourceNode as DaqListCcp;
            if (sourceCcp == null)
            {
                base.EditPaste(sourceNode, insertIndex);
                return;
            }
            // Copy failures are only traced, and the base paste and fill level update still run. A
            // property that fails keeps its old value, and the copy stops at that point.
            try
            {
                CanId = sourceCcp.CanId;
                DaqType = sourceCcp.DaqType;
                EventNumber = sourceCcp.EventNumber;
                FirstPid = sourceCcp.FirstPid;
                ListLength = sourceCcp.ListLength;
                ListNumber = sourceCcp.ListNumber;
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION",
                    "Paste-DaqListCcp {0}: {1}", new object[] { Name, ex.ToString() });
            }
            base.EditPaste(sourceNode, insertIndex);
            UpdateFillLevelStatus();
        }

        public override bool CanDelete()
        {
            return false;
        }

        #endregion

        #region ICcpDaqListImporter members

        /// <summary>
        /// Inserts an Signal at the given position within the DaqList, initialize when new
        /// </summary>
        /// <param name="insertIndex">Insert position</param>
        /// <param name="signal">Signal to be added</param>
        /// <param name="signalAlreadyExists">True if signal already is a child of this node and has not be newly created</param>
        public void InsertSignal(int insertIndex, ICcpSignal signal, bool signalAlreadyExists)
        {
            if (!signalAlreadyExists)
            {
                // Only new signals are initialised and recorded for the current import. Moved
                // signals keep their state.
                signal.Parent = this;
                ((SignalCcp)signal).InitAfterCreation();
                if (importedSignalList != null)
                {
                    importedSignalList.Add(signal);
                }
            }
            InsertChildAt(insertIndex, signal);
            if (!signalAlreadyExists)
            {
                // Newly inserted signals are registered with the configuration only after they are
                // in the child list.
                MakeLoggerChannelsLocal();
                if (Configuration != null)
                {
                    Configuration.SetVariable(signal as Signal);
                }
            }
            ((SignalCcp)signal).FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// Gets or sets the can id for this daq list
        /// </summary>
        public uint CanId
        {
            get { return (uint)GetValue(PARAMETER_CAN_ID, defaultCanId); }
            set { SetOrAddRecordableValue(PARAMETER_CAN_ID, value); }
        }

        /// <summary>
        /// Gets or sets the event number for this daq list
        /// </summary>
        public uint EventNumber
        {
            get { return (uint)GetValue(PARAMETER_EVENT_NUMBER, defaultEventNumber); }
            set { SetOrAddValue(PARAMETER_EVENT_NUMBER, value); }
        }

        /// <summary>
        /// Gets or sets the first pid of the list
        /// </summary>
        public uint FirstPid
        {
            get { return (uint)GetValue(PARAMETER_FIRST_PID, defaultFirstPid); }
            set { SetOrAddRecordableValue(PARAMETER_FIRST_PID, value); }
        }

        /// <summary>
        /// Gets or sets the list length
        /// </summary>
        public byte ListLength
        {
            get { return (byte)GetValue(PARAMETER_LIST_LENGTH, defaultListLength); }
            set { SetOrAddRecordableValue(PARAMETER_LIST_LENGTH, value); }
        }

        /// <summary>
        /// Gets or sets the list number
        /// </summary>
        public uint ListNumber
        {
            get { return (uint)GetValue(PARAMETER_LIST_NUMBER, defaultListNumber); }
            set { SetOrAddValue(PARAMETER_LIST_NUMBER, value); }
        }

        /// <summary>
        /// Adds a signal as child to this node, initialize when newly created
        /// </summary>
        /// <param name="signal">Signal to add</param>
        /// <param name="signalAlreadyExists">True if signal already is a child of some DaqList and has not be newly created</param>
        public void AddSignal(ICcpSignal signal, bool signalAlreadyExists)
        {
            // Inserting at Count appends the signal at the end.
            InsertSignal(childList.Count, signal, signalAlreadyExists);
        }

        /// <summary>
        /// Removes a signal from the DaqList and deletes it from the Configuration variable list,
        /// but does not delete it from the whole 
        /// </summary>
        /// <param name="signal">Signal to remove</param>
        /// <param name="signalWillBeReused">True if the signal becomes moved to another daq list. If true some values will not be prepared for removal</param>
        public void RemoveSignal(ICcpSignal signal, bool signalWillBeReused)
        {
            // A signal moved to another list skips PrepareRemove so its values survive the move.
            if (!signalWillBeReused)
            {
                ((Signal)signal).PrepareRemove();
            }
            RemoveChild(signal);
        }

        /// <summary>
        /// Signals that are contained in this node (signals with type other than Measure will be ignored e.g. Stim signals)
        /// </summary>
        public List<IMalSignalCcp> SignalCcpList
        {
            get
            {
                List<IMalSignalCcp> result = new List<IMalSignalCcp>();
                foreach (AcquisitionNode node in childList)
                {
                    // Only SignalCcp children are listed; other children are skipped.
                    if (node is SignalCcp)
                    {
                        result.Add(node as SignalCcp);
                    }
                }
                return result;
            }
        }
        public override bool IsValid
        {
            get
            {
                return (DaqListFillLevelInfo.IsValid(this));
            }
        }

        #endregion

        #region IMalDaqListImporter members

        public override int MaxPollingChannelCount
        {
            get
            {
                return GetMaxPolllingChannelCount();
            }
        }

        public override bool CanCombineSignals
        {
            get
            {
                MalNode protocol = (MalNode)GetAncestorWithType(typeof(ProtocolCcp));
                if (protocol != null && protocol.MalTemplate != null)
                {
                    // Signal combining is allowed only when the CCP protocol template has the
                    // OdtOptimization option. Without a protocol or template, the answer is false.
                    return ((protocol.MalTemplate.Options & TemplateOptions.OdtOptimization) != 0);
                }
                return false;
            }
        }

        public override bool ConsiderBitMask
        {
            get
            {
                MalNode protocol = (MalNode)GetAncestorWithType(typeof(ProtocolCcp));
                // Bit masks count only if the protocol template enables them and the settings do
                // not say to ignore them.
                return (protocol != null && protocol.MalTemplate != null &&
                    (protocol.MalTemplate.Options & TemplateOptions.BitMaskOptimization) != 0 &&
                    !Settings.IgnoreBitMask);
            }
        }

        public override bool CanSplitSignals
        {
            get
            {
                MalNode protocol = (MalNode)GetAncestorWithType(typeof(ProtocolCcp));
                return (protocol != null && protocol.MalTemplate != null &&
                    (protocol.MalTemplate.Options & TemplateOptions.OdtSignalSplitting) != 0);
            }
        }

        public override int GetMaxPolllingChannelCount()
        {
            if (malTemplate == null)
            {
                return defaultStatusId;
            }
            // The limit comes from the template entry for CCP daq lists. If that entry is missing,
            // defaultStatusId is returned.
            MalTemplateChild templateChild = malTemplate.FindTemplateChildFromClass(MalClassType.MalDaqListCcp, false);
            if (templateChild == null)
            {
                return defaultStatusId;
            }
            return templateChild.MaxCount;
        }

        #endregion

        #region Property editing

        /// <summary>
        /// Return if the given node Property can be edit in the PropertyGrid
        /// </summary>
        /// <param name="propName">Name of the Property</param>
        /// <returns>true if the Property can be edit; otherwise false</returns>
        public bool IsPropertyEditable(string propName)
        {
            // handle readonly properties defined by signal
            switch (propName)
            {
                // Name is always editable and SampleRate never is, whatever the property set says.
                case "Name":
                    return true;
                case "SampleRate":
                    return false;
                default: break;
            }
            // handle setable properties defined by datasheet
            IpeMotionNodePropertySet propertySet = this.GetPropertySet();
            foreach (IpeMotionNodePropertyGroup propertyGroup in propertySet.GroupList)
            {
                foreach (IpeMotionNodeProperty property in propertyGroup.NodeList)
                {
                    if (property.Name.Equals(propName))
                    {
                        // The first property with a matching name decides. It must be both visible
                        // and settable.
                        return (!property.Hidden && property.Setable);
                    }
                }
            }
            // all other properties are read only
            return false;
        }

        #endregion

        #region scripting

        private static Dictionary<string, string> commands;
        private static bool commandListInited;

        /// <summary>
        /// Lists all properties, which should be identified by name (within method GetValue or SetValue) instead of attribute (channel[20].ChannelIndex)
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_CAN_ID, "CanId");
                    commands.Add(PARAMETER_EVENT_NUMBER, "");
                    commands.Add(PARAMETER_FIRST_PID, "FirstPid");
                    commands.Add(PARAMETER_LIST_LENGTH, "OdtCount");
                    commands.Add(PARAMETER_LIST_NUMBER, "");
                    commandListInited = true;
                }
                return commands;
            }
        }

        #endregion

        #region memberlist for properties

        private static IpeMotionNodePropertySet propertySetDaqListCcp = null;

        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // The property set is built once and shared by all instances, with no locking.
            if (propertySetDaqListCcp == null)
            {
                InitPropertySet();
            }
            return propertySetDaqListCcp;
        }

        private static void InitPropertySet()
        {
            string groupName = Properties.Resources.GROUP_DAQ_LIST;
            string groupDisplay = groupName;

            propertySetDaqListCcp = new IpeMotionNodePropertySet("DaqListCcp");

            // Group daqlist
            IpeMotionNodePropertyGroup propertyGroupDaqList = new IpeMotionNodePropertyGroup(groupName, groupDisplay);
            // DaqList
            propertyGroupDaqList.AddNode(new IpeMotionNodeProperty("ListNumber", Properties.Resources.PROPERTY_LIST_NUMBER, Properties.Resources.PROPERTY_DESCRIPTION_LIST_NUMBER));
            propertyGroupDaqList.AddNode(new IpeMotionNodeProperty("DaqType", Properties.Resources.PROPERTY_DAQ_TYPE, Properties.Resources.PROPERTY_DESCRIPTION_DAQ_TYPE));
            propertyGroupDaqList.AddNode(new IpeMotionNodeProperty("FillLevel", "FillLevel", Properties.Resources.PROPERTY_FILL_LEVEL, Properties.Resources.PROPERTY_DESCRIPTION_FILL_LEVEL, ControlType.FillLevelEdit));
            propertyGroupDaqList.AddNode(new IpeMotionNodeProperty("Free32BitSignalCount", Properties.Resources.PROPERTY_SPACE_LEFT_FOR_32_BIT_SIGNALS, Properties.Resources.PROPERTY_DESCRIPTION_SPACE_LEFT_SIGNALS));
            propertyGroupDaqList.AddNode(new IpeMotionNodeProperty("Free16BitSignalCount", Properties.Resources.PROPERTY_SPACE_LEFT_FOR_16_BIT_SIGNALS, Properties.Resources.PROPERTY_DESCRIPTION_SPACE_LEFT_SIGNALS));
            propertyGroupDaqList.AddNode(new IpeMotionNodeProperty("Free8BitSignalCount", Properties.Resources.PROPERTY_SPACE_LEFT_FOR_8_BIT_SIGNALS, Properties.Resources.PROPERTY_DESCRIPTION_SPACE_LEFT_SIGNALS));
            // DaqListCcp
            propertyGroupDaqList.AddNode(new IpeMotionNodeProperty("EventNumber", Properties.Resources.PROPERTY_EVENT_NUMBER, Properties.Resources.PROPERTY_DESCRIPTION_EVENT_NUMBER));
            // The displayed name "Length" is backed by ListLength, which scripting exposes as
            // OdtCount.
            propertyGroupDaqList.AddNode(new IpeMotionNodePropertySetable("Length", "ListLength", Properties.Resources.PROPERTY_ODT, Properties.Resources.PROPERTY_DESCRIPTION_ODT));
            // The UI edits CanIdUi, so the range checks and conflict check run before CanId is
            // stored.
            propertyGroupDaqList.AddNode(new IpeMotionNodePropertySetable("CanId", "CanIdUi", Properties.Resources.PROPERTY_CAN_ID, Properties.Resources.PROPERTY_DESCRIPTION_CAN_ID, ControlType.IntegerEdit));
            propertyGroupDaqList.AddNode(new IpeMotionNodePropertySetable("FirstPid", Properties.Resources.PROPERTY_FIRST_PID, Properties.Resources.PROPERTY_DESCRIPTION_FIRST_PID));
            propertyGroupDaqList.AddNode(new IpeMotionNodePropertySetable("SampleRate", "SampleRate", Properties.Resources.SAMPLE_RATE, Properties.Resources.PROPERTY_DESCRIPTION_SAMPLE_RATE, true));
            propertySetDaqListCcp.AddGroup(propertyGroupDaqList);
            propertySetDaqListCcp.Init();
        }

        #region Property wrapper

        /// <summary>
        /// Gets or sets the can id for this daq list
        /// </summary>
        public uint CanIdUi
        {
            get
            {
                return CanId;
            }
            set
            {
                // Bit 31 marks an extended identifier, whose remaining bits must be below
                // 0x20000000 (29 bits). For example, 0x9FFFFFFF is accepted and 0xA0000000 is
                // rejected.
                if ((value & 0x80000000u) > 0)
                {
                    if ((value & 0x7FFFFFFFu) >= 0x20000000u)
                    {
                        throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                    }
                }
                else
                {
                    // A standard identifier must fit in 11 bits. 0x7FF is accepted and 0x800 is
                    // rejected.
                    if (value >= 0x800u)
                    {
                        throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                    }
                }
                this.CanId = value;
                // After a change, the bus checks its identifiers for conflicts, so clashes with
                // other lists show up at once.
                MalConnectorBus bus = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
                if (bus != null)
                {
                    bus.CheckForConflicts();
                }
            }
        }

        #endregion

        #endregion
    }
}
