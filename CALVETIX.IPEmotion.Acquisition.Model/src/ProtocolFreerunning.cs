using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    ///<summary>
    ///Free running protocol
    ///</summary>
    public class ProtocolFreerunning : Protocol, IFreeRunningProtocol
    {
        #region Constructions
        /// <summary>Constructor without parameters, generating a new instance</summary>
        public ProtocolFreerunning() : base() { }

        /// <summary>Constructor that generates a new instance with a specific IDServer.</summary>
        /// <param name="idServer">The IDServer that should be used for ID generation.</param>
        public ProtocolFreerunning(IDServer idServer)
            : base(idServer) { }

        #endregion

        #region MalObject

        /// <summary>
        /// Get the type of this node. This is always <see cref="AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL_FREERUNNING"/>.
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL_FREERUNNING; }
        }

        /// <summary>
        /// Get the position in the tree.
        /// This defines the position of that element in the setup tree.<br/>
        /// This will be 14 for Protocol nodes.
        /// </summary>
        public override int ShownInSetupTree()
        {
            return 14;
        }

        /// <summary>
        /// Gets the default name
        /// </summary>
        /// <returns>Returns the default name of this element</returns>
        public override string DefaultName
        {
            get { return Properties.Resources.CANDB; }
        }

        /// <summary>
        /// Define if the element can be pasted to the specified node.
        /// </summary>
        /// <param name="sourceNode">The node that contains the element that should be pasted in its clipboard.</param>
        /// <param name="insertIndex">If there is an indexpos where it should be inserted in the childs collection.<br /> If this parameter is -1 it should be appended, else it should be insert at the given position.</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base paste runs first; the J1939 flag is copied afterwards and only when the
            // source is also a free-running protocol.
            base.EditPaste(sourceNode, insertIndex);
            ProtocolFreerunning src = sourceNode as ProtocolFreerunning;
            if (src == null) { return; }
            try
            {
                this.IsJ1939 = src.IsJ1939;
            }
            catch (Exception ex)
            {
                // A failure while copying the flag is only traced, so the rest of the paste is
                // kept.
                IpeTrace.Trace(IpeTrace.Severity.Debug, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-ProtocolFree {0}: {1}", this.Name, ex.ToString());
            }
        }

        /// <summary>Delete a specific child of this node.</summary>
        /// <param name="node">The node that should be deleted.</param>
        /// <param name="checkCanDelete">true if the algorithm should check if the node can be deleted, false otherwise.</param>
        public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
        {
            // A protocol that sits under an Ecu and holds one child or none is not emptied; the
            // Ecu removes the whole protocol instead, so the protocol never stays under its Ecu
            // without a message list.
            if (!(parent is Ecu) || this.childList.Count > 1)
            {
                base.DeleteChildNode(node, checkCanDelete);
            }
            else
            {
                ((Ecu)parent).DeleteChildNode(this);
            }
        }

        #endregion

        #region ProtocolFreerunningSpecific

        #region Param

        /// <summary>Specifies the name of the parameter 'IsJ1939'.</summary>
        public const string PARAMETER_IS_J1939 = "isJ1939";

        /// <summary>Specifies the name of the parameter 'CanFdDatarate'.</summary>
        public const string PARAMETER_CAN_FD_DATARATE = "canFdDatarate";


        /// <summary>If true, it's SAE J1939 compatible</summary>
        public bool IsJ1939
        {
            get
            {
                return (bool)GetValue(PARAMETER_IS_J1939, false);
            }
            set
            {
                // An unchanged value returns early so no node change is raised and the runtime is
                // not reinitialized for nothing.
                if (value == IsJ1939) { return; }
                SetOrAddValue(PARAMETER_IS_J1939, value);
                // A changed J1939 flag requires runtime reinitialization, signalled through
                // ConfiguredRtInit.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion

        #region Commands

        static Dictionary<string, string> commands;
        static bool commandListInited = false;
        #endregion

        /// <summary>Adds a <see cref="ICanMessageList"/> to the Protocol.</summary>
        /// <param name="canMsgListToAdd">CanMsgList to add.</param>
        public void AddCanMsgList(ICanMessageList canMsgListToAdd)
        {
            // The parent is set before InitAfterCreation and AddChild, so initialization already
            // sees this protocol as owner; the Created change is raised only after the list is in
            // the tree.
            canMsgListToAdd.Parent = this;
            ((MessageListCanDb)canMsgListToAdd).InitAfterCreation();

            this.AddChild(canMsgListToAdd);

            ((MessageListCanDb)canMsgListToAdd).FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// Get the child/root message-list
        /// </summary>
        public ICanMessageList CanMessageList
        {
            get
            {
                // Only the first MessageListCanDb child is returned; null if none is present.
                MessageListCanDb msgList = (MessageListCanDb)GetChildWithType(typeof(MessageListCanDb));

                return msgList;
            }
        }

        /// <summary>Removes a <see cref="ICanMessageList"/> to the Protocol.</summary>
        /// <param name="canMsgListToRemove">CanMsgList to remove.</param>
        public void RemoveCanMsgList(ICanMessageList canMsgListToRemove)
        {
            ((MessageListCanDb)canMsgListToRemove).PrepareRemove();
            // PrepareRemove runs while the list is still a child, before it is detached.
            this.RemoveChild(canMsgListToRemove);
        }

        #endregion

        /// <summary>
        /// Only works with connector of Type MalConnectorCanFd or MalConnectorCanPerformance.
        /// If another connector is used, value will be ignored.
        /// <br/>
        /// Iterates the hierarchy to the parent and (if present) sets the current datarate therein (at CAN(FD) connector level).
        /// </summary>
        public double Datarate
        {
            get
            {
                MalConnectorCanFd canFd = (MalConnectorCanFd)GetAncestorWithType(typeof(MalConnectorCanFd));
                // Without a CAN FD connector among the ancestors the protocol's own Baudrate is
                // reported, so the getter always returns a value even where the setter has no
                // effect.
                return canFd != null ? canFd.DataRate : this.Baudrate;
            }
            set
            {
                // Non-positive rates are ignored, so zero or a negative value never reaches the
                // connector and the stored rate stays as it was.
                if (value <= 0)
                    return;

                MalConnectorCanFd canFd = (MalConnectorCanFd)GetAncestorWithType(typeof(MalConnectorCanFd));
                // The new value is compared with the connector's current DataRate, so only a
                // changed data rate is written.
                // Without a CAN FD connector among the ancestors the setter does nothing.
                if (canFd != null && value != canFd.DataRate)
                {
                    canFd.DataRate = value;
                }
            }
        }

        /// <summary>
        /// Only works with connector of Type MalConnectorCanFd or MalConnectorCanPerformance.
        /// </summary>
        public bool UseFd
        {
            get
            {
                MalConnectorCanFd canFd = (MalConnectorCanFd)GetAncestorWithType(typeof(MalConnectorCanFd));
                return canFd != null && canFd.UseFd;
            }
            set
            {
                MalConnectorCanFd canFd = (MalConnectorCanFd)GetAncestorWithType(typeof(MalConnectorCanFd));
                if (canFd != null)
                {
                    canFd.UseFd = value;
                }
            }
        }

        /// <summary>
        /// child message-list handle 
        /// </summary>
        public IMalMessageListCanDb MalMessageListCanDb
        {
            get
            {
                // From AcquisitionTree it is known:
                // ProtocolFreerunning has ALWAYS(!) a single ListNode!
                MessageListCanDb msgList = (MessageListCanDb)GetChildWithType(typeof(MessageListCanDb));
                return msgList;
            }
        }


        /// <summary>
        /// Determines whether a specific property can be edited or not.
        /// </summary>
        /// <param name="propName">The name of the property.</param>
        /// <returns>
        /// Returns true if the property can be edited, false otherwise.
        /// </returns>
        new public bool IsPropertyEditable(string propName)
        {
            // BaudRate and DataRate are editable regardless of the property set; they are not
            // among this node's properties and are forwarded to the CAN connector.
            switch (propName)
            {
                case "BaudRate":
                    return true;
                case "DataRate":
                    return true;
            }

            // get property set
            IpeMotionNodePropertySet propSet = this.GetPropertySet();

            // iterate all properties
            foreach (IpeMotionNodePropertyGroup group in propSet.GroupList)
                foreach (IpeMotionNodeProperty prop in group.NodeList)
                {
                    // The first property with a matching name decides; it must be both visible and
                    // settable. A name not found in any group is not editable.
                    if (prop.Name.Equals(propName))
                        return !prop.Hidden && prop.Setable;
                }

            return false;
        }

        /// <summary>
        /// Gets an <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> with commands supported by this instance.<br/>
        /// key: = The (MAL)Script name of the command<br/>
        /// value: The command as string.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The command list is built once and shared by all instances; it copies the base
                // list and adds the J1939 parameter. Add throws if the base list already holds
                // that key.
                if (!ProtocolFreerunning.commandListInited)
                {
                    ProtocolFreerunning.commands = new Dictionary<string, string>(base.KnownProperties);
                    ProtocolFreerunning.commands.Add(ProtocolFreerunning.PARAMETER_IS_J1939, "");

                    ProtocolFreerunning.commandListInited = true;
                }

                return ProtocolFreerunning.commands;
            }
        }

        /// <summary>Returns an valid hierarchy string for the current object without conversion into specific language. </summary>
        /// <returns>The hierarchy as string</returns>
        public override string HierarchieToScriptCode()
        {
            string command = string.Empty;
            IParamObject parent = this.Parent;
            if (parent != null)
            {
                ScriptLanguage lang = ScriptRecorder.Language;
                switch (lang)
                {
                    case ScriptLanguage.VBScript:
                        IEcu parentEcu;
                        IEcuList parentEcuList;
                        IBusConnector parentConnector;
                        parentEcu = parent as IEcu;
                        parentEcuList = parentEcu != null ? parentEcu.Parent as IEcuList : null;
                        parentConnector = parentEcuList != null ? parentEcuList.Parent as IBusConnector : null;
                        if (parentConnector != null)
                        {
                            command = parentConnector.HierarchieToScriptCode();

                            // An empty connector path means the connector cannot be addressed by
                            // script, so the connector-based form is skipped rather than emitting
                            // a path that starts with a dot.
                            if (command.Length > 0)
                            {
                                // The index of the Ecu inside its list becomes the Ecus.Item
                                // argument, for example the third Ecu gives ".Ecus.Item(2)" if the
                                // index is zero-based.
                                int ecuPos = parentEcuList.GetChildIndex(parentEcu);

                                // convert connector to IMOtionConnectorBus - this is obsolete in newer versions, but needed to be backward compatible
                                command += ".GetInterface(\"IMalConnectorBus\")";

                                // The full path then reads connector path, the GetInterface call,
                                // the Ecus item and ".ProtocolFreeRunning", which addresses the
                                // protocol through the connector's Ecu collection.
                                command += ".Ecus.Item(" + ecuPos + ")" + ".ProtocolFreeRunning";
                                return command;
                            }
                        }

                        // Reached when the parent is not an Ecu inside an Ecu list under a bus
                        // connector, or when the connector yields no path; the protocol is then
                        // addressed directly below its parent.
                        command = parent.HierarchieToScriptCode();
                        if (command.Length > 0)
                        {
                            command += ".ProtocolFreeRunning";
                        }

                        break;
                }

            }

            // For languages other than VBScript, or without a parent, the result is an empty
            // string.
            return command;
        }

        /// <summary>
        /// Generates a command string for VBScript code generation. <br/>
        /// No commands are supported by this protocol, so the result is always empty.
        /// </summary>
        /// <param name="command">The command-name as string.</param>
        /// <param name="parameter">The parameters</param>
        /// <param name="hier">The prepared (parsed) hierarchie string of the object</param>
        /// <returns>Returns the valid MAL script string for this command.</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return String.Empty;
        }

        /// <summary>
        /// Gets the protocol-type as well known string.
        /// </summary>
        public override string ProtocolTypeName
        {
            get { return "FreeRunning"; }
        }

        /// <summary>
        /// Sourcefile (database)
        /// </summary>
        public string CanDbFile
        {
            get
            {
                // Database file, path and date come from the parent Ecu; without an Ecu parent the
                // file and path are empty.
                if (this.parent as Ecu == null)
                    return string.Empty;

                return ((Ecu)this.parent).A2LFile;
            }
        }

        /// <summary>
        /// Path of sourcefile
        /// </summary>
        public string SourcePath
        {
            get
            {
                if (this.parent as Ecu == null)
                    return string.Empty;

                return ((Ecu)this.parent).SourcePath;
            }
        }

        /// <summary>
        /// Source file timestamp
        /// </summary>
        public DateTime SourceDate
        {
            get
            {
                // Without an Ecu parent the current time is reported, so the value changes with
                // each read.
                if (this.parent as Ecu == null)
                    return DateTime.Now;

                return ((Ecu)this.parent).SourceDate;
            }
        }

        private static IpeMotionNodePropertySet propertySetProtocolFreerunning = null;
        /// <summary>
        /// Gets the per instanceunique propertyset. 
        /// </summary>
        /// <returns>The propertyset which is generated in this function</returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // The property set is static and built on first use, so every instance shares the same
            // set and later resource changes are not picked up.
            if (propertySetProtocolFreerunning == null)
            {
                propertySetProtocolFreerunning = new IpeMotionNodePropertySet("ProtocolFreerunning");

                IpeMotionNodePropertyGroup groupGeneral = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_GENERAL, Properties.Resources.GROUP_GENERAL);
                groupGeneral.AddNode(new IpeMotionNodeProperty("ProtocolTypeName", Properties.Resources.PROPERTY_PROTOCOL_TYPE, Properties.Resources.PROPERTY_PROTOCOL_TYPE));
                groupGeneral.AddNode(new IpeMotionNodeProperty("CanDbFile", Properties.Resources.PROPERTY_FILENAME, Properties.Resources.PROPERTY_DESCRIPTION_FILENAME));
                groupGeneral.AddNode(new IpeMotionNodeProperty("SourcePath", Properties.Resources.PROPERTY_PATH, Properties.Resources.PROPERTY_DESCRIPTION_SOURCE_PATH));
                // The trailing true differs from the other entries and belongs to the SourceDate
                // entry only.
                groupGeneral.AddNode(new IpeMotionNodeProperty("SourceDate", "SourceDate", Properties.Resources.PROPERTY_DATE, Properties.Resources.PROPERTY_DESCRIPTION_DATE, true));
                groupGeneral.AddNode(new IpeMotionNodeProperty("IsJ1939", "IsJ1939", Properties.Resources.PROPERTY_J1939, Properties.Resources.PROPERTY_DESCRIPTION_J1939, ControlType.CheckBox));

                propertySetProtocolFreerunning.AddGroup(groupGeneral);

                propertySetProtocolFreerunning.Init();

            }
            return propertySetProtocolFreerunning;
        }

        public double SamplePointFast
        {
            get { return (double)GetValue("samplePointFast", 0.0); }
            set { SetOrAddRecordableValue("samplePointFast", value); }
        }

        public byte FdBtlCycles
        {
            get { return (byte)GetValue("fdBtlCycles", (byte)0); }
            set { SetOrAddRecordableValue("fdBtlCycles", value); }
        }

        public byte FdSjw
        {
            get { return (byte)GetValue("fdSjw", (byte)0); }
            set { SetOrAddRecordableValue("fdSjw", value); }
        }

        public byte FdSyncEdge
        {
            get { return (byte)GetValue("fdSyncEdge", (byte)0); }
            set { SetOrAddRecordableValue("fdSyncEdge", value); }
        }

        public byte FdSenderSamplePoint
        {
            get { return (byte)GetValue("fdSenderSamplePoint", (byte)0); }
            set { SetOrAddRecordableValue("fdSenderSamplePoint", value); }
        }

        public byte FdReceiverSamplePoint
        {
            get { return (byte)GetValue("fdReceiverSamplePoint", (byte)0); }
            set { SetOrAddRecordableValue("fdReceiverSamplePoint", value); }
        }

        public bool FdTransceiverDelayCompensation
        {
            get { return (bool)GetValue("fdTransceiverDelayCompensation", false); }
            set { SetOrAddRecordableValue("fdTransceiverDelayCompensation", value); }
        }
    }
}
