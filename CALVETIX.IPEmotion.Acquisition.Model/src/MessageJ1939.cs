using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// A J1939 message is a MAL message for a J1939 network.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The length of the message is defined by the length parameter.
    /// The message may be cyclic with a defined "Cycle time" parameter. 
    /// Boolean parameter "Cyclic" switches between the different modes. 
    /// </para><para>
    /// It contains a list of SignalJ1939. 
    /// This list describes the contents of the J1939 message in more detail.
    /// For each value of the message there is a J1939 signal within the message.
    /// Each value of the message uses a certain position within the list of bits in the message. 
    /// Different signal contents may extend over boundaries, such as the 8 bit limit of each byte, but they MUST NOT overlap.
    /// </para>
    /// </remarks>
    public class MessageJ1939 : MalNode, IJ1939MessageImporter, IJ1939Message, IMalMessageJ1939
    {
        #region Macro recording Members

        public const string PARAMETER_LENGTH = "length";
        public const string PARAMETER_CAN_ID = "canId";
        public const string PARAMETER_SENDER = "sender";
        public const string PARAMETER_CYCLE_TIME = "cycleTime";

        private const ushort defaultLength = 0;
        private const uint defaultCanId = 0;

        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;
        #endregion Macro recording Members

        public MessageJ1939()
        {
        }

        public MessageJ1939(IDServer idServer)
            : base(idServer)
        {
        }

        #region INamedObject Members

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_MAL_MESSAGE;
            }
        }

        #endregion INamedObject Members

        /// <summary>
        /// Gets the priority of the tree view order.
        /// </summary>
        /// <returns>The shown in config tree.</returns>
        public override int ShownInSetupTree()
        {
            return 24;
        }

        public override GroupType GetGroup()
        {
            return GroupType.Undefined;
        }

        #region Drag & Drop / Copy & Paste

        /// <summary>
        /// Method is used in treeView_DragOver for deciding cursor icon
        /// Determines whether this node can be drag and dropped to specific group.
        /// Works only inside entire IPEmotionSetup source object
        /// implements ICopyAndPaste
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public override bool CanPaste(GroupType group)
        {
            return group == GroupType.MalNode && GetPropertySet().AllowPaste;
        }

        /// <summary>
        /// Edits the paste.
        /// </summary>
        /// <param name="sourceNode">The source node.</param>
        /// <param name="insertIndex">Index of the insert.</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base paste runs first; the header fields are copied after it so they overwrite
            // anything the base set.
            base.EditPaste(sourceNode, insertIndex);
            MessageJ1939 sourceMessage = sourceNode as MessageJ1939;
            if (sourceMessage == null)
            {
                return;
            }
            // A copy failure is only traced, so the target may keep some copied fields and miss
            // others.
            try
            {
                // Length and CanID go straight to the backing values, skipping the DLC and 29-bit
                // checks.
                Length = sourceMessage.Length;
                CanID = sourceMessage.CanID;
                Sender = sourceMessage.Sender;
                Cyclic = sourceMessage.Cyclic;
                CycleTime = sourceMessage.CycleTime;
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "CONFIGURATION", "Paste-MessageJ1939 {0}: {1}", Name, ex.ToString());
            }
        }

        #endregion Drag & Drop / Copy & Paste

        #region Delete method

        /// <summary>
        /// Deletes the child node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="checkCanDelete">if set to <c>true</c> [check can delete].</param>
        public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
        {
            // Deleting the last child of a message under a ProtocolJ1939 removes the message
            // itself from the protocol instead.
            if (!(parent is ProtocolJ1939) || childList.Count > 1)
            {
                base.DeleteChildNode(node, checkCanDelete);
                return;
            }
            //If this node is the last child of an ProtocolJ1939 node, the ProtocolJ1939 node is deleted instead.
            ((ProtocolJ1939)parent).DeleteChildNode(this);
        }

        #endregion Delete method

        #region MAL outputs

        #region MAL Message Properties

        public UInt16 Length
        {
            get { return (UInt16)this.GetValue(PARAMETER_LENGTH, defaultLength); }

            set
            {
                SetOrAddRecordableValue(PARAMETER_LENGTH, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        #endregion MAL Message Properties

        #region J1939 Message Properties

        public UInt32 CanID
        {
            get { return (UInt32)this.GetValue(PARAMETER_CAN_ID, defaultCanId); }

            set
            {
                SetOrAddRecordableValue(PARAMETER_CAN_ID, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        #region Parameters of the J1939 Message Header

        /// <summary>
        /// Description: In a J1939 message, the priority of the information contained with in the message can be used to decide what information to transmit first
        /// or what information to receive first. 
        /// The most time sensitive information should use higher priorities and the less time 
        /// sensitive information should use lower priorities. 
        /// The priority value of a message does not need to be unique for the network. 
        /// </summary>
        /// <example>
        /// EBC1 (Electronic Brake Controller 1) is a safety-critical brake message, 
        /// and would typically use a priority of 3. 
        /// </example>
        /// <example>
        /// A non time sensitive message, such as the information contained in a PGN that is not periodic, 
        /// would typically use a priority value of 7.
        /// </example>
        public byte Priority
        {
            // Priority is CAN ID bits 26-28; e.g. 0x0CF00400 gives 3.
            get
            {
                return (byte)((CanID & 0x1C000000u) >> 26);
            }
            set
            {
                if (value > 7)
                {
                    throw new ParameterValueInvalidException(String.Format(Resources.VALUE_OUT_OF_RANGE, 0, 7));
                }
                uint val = (value);
                // Clears bits 26-28 and writes the new priority, leaving the other ID bits
                // unchanged.
                CanID = (CanID & ~0x1C000000u) | (((val) & 7u) << 26);
            }
        }

        public bool Reserved
        {
            get
            {
                // Bit 25, read-only here; only CanIdentifier or CanID can change it.
                return ((CanID & 0x02000000u) != 0);
            }
        }

        public bool DataPage
        {
            get
            {
                // Bit 24 of the CAN ID.
                return ((CanID & 0x01000000u) != 0);
            }
            set
            {
                if (value)
                {
                    CanID = (CanID & ~0x01000000u) | (0x01000000u);
                }
                else
                {
                    CanID &= ~0x01000000u;
                }
            }
        }

        public int ParameterGroupNumber
        {
            get
            {
                // PGN is ID bits 8-23, i.e. PDU format and DA/GE without the data page; e.g.
                // 0x0CF00400 gives 0xF004.
                return ((((int)CanID) & 0xFFFF00) >> 8);
            }
            set
            {
                // Negative values pass this check and are masked to 16 bits.
                if (value > 65535)
                {
                    throw new ParameterValueInvalidException(String.Format(Resources.VALUE_OUT_OF_RANGE, 0, 65535));
                }
                CanID = (uint)((CanID & ~0x00FFFF00u) | ((value & 0xFFFF) << 8));
            }
        }

        public byte SourceAddress
        {
            // Bits 0-7; e.g. 0x0CF00400 gives 0x00.
            get { return (byte)(CanID & 0xFFu); }
            set
            {
                uint val = (value);
                CanID = (CanID & ~0x000000FFu) | ((val & 0xFFu));
            }
        }

        #endregion Parameters of the J1939 Message Header

        #region Parameters of the PGN of the J1939 Message

        public byte PduFormat
        {
            // Bits 16-23; e.g. 0x0CF00400 gives 0xF0.
            get { return (byte)((CanID & 0x00FF0000u) >> 16); }
            set
            {
                uint val = (value);
                CanID = ((CanID & ~0x00FF0000u) | ((val & 0xFFu) << 16));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the parameter group number has a destination address.
        /// </summary>
        /// <value><c>true</c> if has destination address; otherwise, <c>false</c>.</value>
        public bool HasDestinationAddress
        {
            get
            {
                // PDU format below 0xF0 means bits 8-15 are a destination address; 0xF0 and above
                // means a group extension. The two flags are always opposite.
                return (PduFormat < 0xF0u);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the parameter group number has a group extension.
        /// </summary>
        /// <value><c>true</c> if has group extension; otherwise, <c>false</c>.</value>
        public bool HasGroupExtension
        {
            get
            {
                return (PduFormat >= 0xF0u);
            }
        }

        public byte DestinationAddress
        {
            get
            {
                // DestinationAddress and GroupExtension read the same bits 8-15; which one is
                // meaningful depends on PduFormat.
                return (byte)((CanID & 0x0000FF00u) >> 8);
            }
        }

        public byte GroupExtension
        {
            get
            {
                return (byte)((CanID & 0x0000FF00u) >> 8);
            }
        }

        /// <summary>
        /// Gets or sets the destination address or the group extension.
        /// </summary>
        /// <value>The destination address group extension.</value>
        public byte DestinationAddressGroupExtension
        {
            get
            {
                return (byte)((CanID & 0x0000FF00u) >> 8);
            }
            set
            {
                uint val = (value);
                CanID = (CanID & ~0x0000FF00u) | ((val & 0xFFu) << 8);
            }
        }
        #endregion Parameters of the PGN of the J1939 Message

        #endregion J1939 Message Properties

        #region Cyclic Message Properties

        public double CycleTime
        {
            // Falls back to SampleRate when no cycle time is stored.
            get { return (double)this.GetValue(PARAMETER_CYCLE_TIME, SampleRate); }

            set
            {
                // Unlike the other setters, this fires no node change.
                SetOrAddValue(PARAMETER_CYCLE_TIME, value);
            }
        }

        /// <summary>
        /// Description: A J1939 message may be cyclic or be send only if the values of its fields change (event controlled).
        /// In the second case the message is event controlled. 
        /// The value of this boolean parameter shows whether the J1939 message is cyclic or not.
        /// </summary>
        public bool Cyclic
        {
            // A message counts as cyclic until set otherwise.
            get { return (bool)this.GetValue("cyclic", true); }
            set
            {
                if (value == Cyclic)
                {
                    return;
                }

                SetOrAddValue("cyclic", value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion Cyclic Message Properties

        public string Sender
        {
            get { return (string)this.GetValue(PARAMETER_SENDER, string.Empty); }
            set
            {
                if (value == this.Sender)
                {
                    return;
                }

                SetOrAddValue(PARAMETER_SENDER, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion MAL outputs

        #region MAL Message Children

        public void AddSignal(IJ1939Signal signal)
        {
            // The parent is set before InitAfterCreation, and the signal is then added as a child.
            signal.Parent = this;
            (signal as SignalJ1939).InitAfterCreation();
            AddChild(signal);
            if (Configuration != null)
            {
                MakeLoggerChannelsLocal();
                Configuration.SetVariable(signal as Signal);
            }
            // A signal added to a non-cyclic message is made event controlled too, if its template
            // allows both modes.
            if (!Cyclic && (signal as SignalJ1939).MalTemplate != null && (signal as SignalJ1939).MalTemplate.CanBeCyclicOrEventControlled())
            {
                (signal as SignalJ1939).Cyclic = false;
            }
            (signal as SignalJ1939).FireNodeChange(ConfigurationActions.Created);
        }

        public void RemoveSignal(IJ1939Signal signal)
        {
            (signal as Signal).PrepareRemove();
            RemoveChild(signal);
        }

        #endregion MAL Message Children

        #region IMalMessage Members

        /// <summary>
        /// Get the MAL signals that belong to this MAL message.
        /// </summary>
        public List<IMalSignalJ1939> SignalJ1939List
        {
            get
            {
                List<IMalSignalJ1939> signalList = new List<IMalSignalJ1939>();
                foreach (AcquisitionNode node in childList)
                {
                    if (node is SignalJ1939)
                    {
                        signalList.Add(node as SignalJ1939);
                    }
                }
                return signalList;
            }
        }

        #endregion IMalMessage Members

        /// <summary>
        /// Determines whether a property is editable.
        /// </summary>
        /// <param name="propName">The name of the property.</param>
        /// <returns><c>true</c> if the property can be changed; otherwise, <c>false</c>.</returns>
        public bool IsPropertyEditable(string propName)
        {
            switch (propName)
            {
                // the comment should be persisted independent from any other observable action
                case "Comment":
                    return true;
            }
            // Any property not found in the property set counts as not editable.
            IpeMotionNodePropertySet propSet = GetPropertySet();
            foreach (IpeMotionNodePropertyGroup propGrp in propSet.GroupList)
            {
                foreach (IpeMotionNodeProperty property in propGrp.NodeList)
                {
                    if (property.Name.Equals(propName))
                    {
                        return !property.Hidden && property.Setable;
                    }
                }
            }
            return false;
        }

        #region Macro recording Methods

        /// <summary>
        /// Gets a list with all known properties (string) of this class.
        /// </summary>
        /// <value>The known properties.</value>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    // Built once from the base list and shared by all instances.
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_LENGTH, "Length");
                    commands.Add(PARAMETER_CAN_ID, "CanId");
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// Returns the code to get a reference to a node.
        /// </summary>
        /// <returns>The code to access the node.</returns>
        public override string HierarchieToScriptCode()
        {
            string returnString = string.Empty;

            IParamObject parentObject = Parent;
            if (parentObject != null)
            {
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        // Skips the parent level, because in VBScript messages are reached through
                        // J1939Messages on the grandparent.
                        returnString = parentObject.Parent.HierarchieToScriptCode();
                        if (returnString.Length > 0)
                        {
                            // The index counts every child of the parent, not only J1939 messages.
                            int index = parentObject.GetChildIndex(this);
                            returnString += ".J1939Messages.Item(" + index + ")";
                        }
                        break;
                    default:
                        break;
                }
            }

            return returnString;
        }

        /// <summary>
        /// Convert a command of the macro code into VB Script code according to the defined rules.
        /// </summary>
        /// <param name="command">The command to convert.</param>
        /// <param name="parameter">The parameters of the command.</param>
        /// <param name="hier">The corrected hierarchy of the node.</param>
        /// <returns>This method returns the converted string.</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }

        #endregion Macro recording Methods

        #region Gui Methods

        private static IpeMotionNodePropertySet propertySetMessageJ1939;

        /// <summary>
        /// Builds the property set for a MessageJ1939.
        /// </summary>
        /// <returns>The prepared PropertySet.</returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // Built once and shared by all instances; changes to it affect every J1939 message.
            if (propertySetMessageJ1939 == null)
            {
                propertySetMessageJ1939 = new IpeMotionNodePropertySet("MessageJ1939");
                IpeMotionNodePropertyGroup propGrpMessageJ1939 = new IpeMotionNodePropertyGroup(Resources.GROUP_MESSAGE, Resources.GROUP_MESSAGE);
                propGrpMessageJ1939.AddNode(new IpeMotionNodePropertySetable("CanIdentifier", "CanIdentifier", Resources.PROPERTY_CAN_ID, Resources.PROPERTY_DESCRIPTION_CAN_ID, ControlType.Label));
                propGrpMessageJ1939.AddNode(new IpeMotionNodePropertySetable("Priority", "Priority", Resources.PROPERTY_PRIORITY, Resources.PROPERTY_DESCRIPTION_PRIORITY));
                propGrpMessageJ1939.AddNode(new IpeMotionNodePropertySetable("SourceAddress", "SourceAddress", Resources.PROPERTY_SOURCE_ADDRESS, Resources.PROPERTY_DESCRIPTION_SOURCE_ADDRESS, ControlType.IntegerEdit));
                propGrpMessageJ1939.AddNode(new IpeMotionNodePropertySetable("ParameterGroupNumber", "ParameterGroupNumber", Resources.PROPERTY_PGN, Resources.PROPERTY_DESCRIPTION_PGN, ControlType.IntegerEdit));
                propGrpMessageJ1939.AddNode(new IpeMotionNodePropertySetable("PduFormat", "PduFormat", Resources.PROPERTY_PDU_FORMAT, Resources.PROPERTY_DESCRIPTION_PDU_FORMAT, ControlType.IntegerEdit));
                propGrpMessageJ1939.AddNode(new IpeMotionNodePropertySetable("DestinationAddressGroupExtension", "DestinationAddressGroupExtension", Resources.PROPERTY_DESTINATION_ADDRESS_GROUP_EXTENSION, Resources.PROPERTY_DESCRIPTION_DESTINATION_ADDRESS_GROUP_EXTENSION, ControlType.IntegerEdit));
                propGrpMessageJ1939.AddNode(new IpeMotionNodeProperty("HasDestinationAddress", "HasDestinationAddress", Resources.PROPERTY_DESTINATION_ADDRESS, Resources.PROPERTY_DESCRIPTION_DESTINATION_ADDRESS, ControlType.CheckBox));
                propGrpMessageJ1939.AddNode(new IpeMotionNodeProperty("HasGroupExtension", "HasGroupExtension", Resources.PROPERTY_GROUP_EXTENSION, Resources.PROPERTY_DESCRIPTION_GROUP_EXTENSION, ControlType.CheckBox));
                propGrpMessageJ1939.AddNode(new IpeMotionNodePropertySetable("DataPage", "DataPage", Resources.PROPERTY_DATA_PAGE, Resources.PROPERTY_DESCRIPTION_DATA_PAGE, ControlType.CheckBox));
                propGrpMessageJ1939.AddNode(new IpeMotionNodePropertySetable("Dlc", Resources.PROPERTY_DLC, Resources.PROPERTY_DESCRIPTION_DLC));
                propGrpMessageJ1939.AddNode(new IpeMotionNodePropertySetable("Sender", "Sender", Resources.PROPERTY_SENDER, Resources.PROPERTY_DESCRIPTION_SENDER));
                propertySetMessageJ1939.AddGroup(propGrpMessageJ1939);
                propertySetMessageJ1939.Init();
            }
            return propertySetMessageJ1939;
        }

        #endregion Gui Methods

        #region Properties

        /// <summary>
        /// Gets or sets the ID of the J1939 message in the CAN bus.
        /// </summary>
        /// <value>The CAN ID.</value>
        public uint CanIdentifier
        {
            get { return CanID; }
            set
            {
                // Bit 31 flags an extended frame; without it the value is rejected.
                if ((value & 0x80000000u) == 0)
                {
                    // only 29 bit frame are allowed
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                // After bit 31 is removed the ID must fit in 29 bits, e.g. 0x8CF00400 is accepted
                // and 0xA0000000 is rejected.
                if ((value & 0x7FFFFFFF) >= 0x20000000)
                {
                    // only 29 bit CAN identifier are allowed
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                // The extended flag in bit 31 is stored as part of CanID.
                CanID = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the data in bytes.
        /// </summary>
        /// <value>The DLC.</value>
        public ushort Dlc
        {
            get { return Length; }
            set
            {
                // Limits the length to 1785 bytes, the most the J1939 transport protocol carries.
                if (value > 1785)
                {
                    // only up to 1785 bytes are allowed in TP
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                Length = value;
            }
        }

        #endregion Properties
        public bool OnRequestOnly
        {
            get { return (bool)GetValue("onRequestOnly", false); }
            set { SetOrAddValue("onRequestOnly", value); }
        }

        public void MoveSignalToMessage(IJ1939Signal j1939Signal, IJ1939Message destinationMessage)
        {
            RemoveSignal(j1939Signal);
            destinationMessage.AddSignal(j1939Signal);
        }
    }
}
