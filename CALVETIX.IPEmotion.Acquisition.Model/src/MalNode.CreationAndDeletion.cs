/*
 * Creates MAL nodes from class types and from templates, builds reflection-based property and
 * UI-condition lists, finds the subsystems and channels that can still be added under a node, and
 * deletes or clears child nodes. CreateFromClassType is the factory that BuildMalClassList uses to
 * get one sample node per class type. InitFromTemplate adds a template's default children through
 * CreateFromMalTemplate, and BuildPossibleSubSystemList compares the same template data with the
 * current children. CanDelete checks parent, template minimums and the MalNodeDeletion listeners,
 * and DeleteChildNode, CanClear and EditClear build on it. Deletion records one script command and
 * then turns the ScriptRecorder off until it is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Base class for nodes in a MAL configuration
    /// </summary>
    public partial class MalNode : AcquisitionNode,
        CALVETIX.IPEmotion.Acquisition.MalPool.IMalNodeIPEmotion,
        CALVETIX.IPEmotion.Acquisition.MalPool.IMalNodeUiCondition,
        CALVETIX.IPEmotion.Acquisition.MalApiEx.IMalNodeEx,
        CALVETIX.IPEmotion.Acquisition.MalApi.IMalNode,
        CALVETIX.IPEmotion.Acquisition.MalTestApi.IMalTestNode
    {
        /// <summary>
        /// Creates a MAL node based on the corresponding MAL class type, which can be used outside of the MAL editor
        /// </summary>
        /// <param name="classType">Class type to create</param>
        /// <param name="idServer">ID server object to retrieve unique ID numbers from</param>
        /// <returns>The create MAL node, null if no node matching the class type could be found</returns>
        public static MalNode CreateFromClassType(MalClassType classType, IDServer idServer)
        {
            // Maps each listed class type to a new instance of its node class and passes the ID
            // server on so the node can draw its IDs; TransmissionClassGmLan is the one case built
            // without the ID server.
            switch (classType)
            {
                // specific nodes/classes
                case MalClassType.MalConfiguration:
                    return new MalConfiguration(idServer);

                case MalClassType.MalSystem:
                    return new MalSystem(idServer);

                case MalClassType.MalSystemAcquisition:
                    return new MalSystemAcquisition(idServer);

                case MalClassType.MalSystemLogger:
                    return new MalSystemLogger(idServer);

                case MalClassType.MalSlot:
                    return new MalSlot(idServer);

                case MalClassType.MalDevice:
                    return new MalDevice(idServer);

                case MalClassType.MalConnector:
                    return new MalConnector(idServer);

                case MalClassType.MalConnectorCan:
                    return new MalConnectorCan(idServer);

                case MalClassType.MalConnectorCanFd:
                    return new MalConnectorCanFd(idServer);

                case MalClassType.MalConnectorLin:
                    return new MalConnectorLin(idServer);

                case MalClassType.MalConnectorKLine:
                    return new MalConnectorKLine(idServer);

                case MalClassType.MalConnectorEth:
                    return new MalConnectorEth(idServer);

                case MalClassType.MalConnectorFlexRay:
                    return new MalConnectorFlexRay(idServer);

                case MalClassType.MalService:
                    return new MalService(idServer);

                case MalClassType.MalServiceXcpOnEthernet:
                    return new MalServiceXcpOnEthernet(idServer);

                case MalClassType.MalServiceXcpOnEthernetDisplay:
                    return new MalServiceXcpOnEthernetDisplay(idServer);

                case MalClassType.MalModule:
                    return new MalModule(idServer);

                case MalClassType.MalFeature:
                    return new MalFeature(idServer);

                case MalClassType.MalDaqList:
                    return new DaqList(idServer);

                case MalClassType.MalDaqListCcp:
                    return new DaqListCcp(idServer);

                case MalClassType.MalDaqListXcp:
                    return new DaqListXcp(idServer);

                case MalClassType.MalDaqListXcpCan:
                    return new DaqListXcpCan(idServer);

                case MalClassType.MalDaqListXcpPredefined:
                    return new DaqListXcpPredefined(idServer);

                case MalClassType.MalOdt:
                    return new Odt(idServer);

                case MalClassType.MalOdtEntry:
                    return new OdtEntry(idServer);

                case MalClassType.MalCalibrationCcp:
                    return new CalibrationCcp(idServer);

                case MalClassType.MalCalibrationXcp:
                    return new CalibrationXcp(idServer);

                case MalClassType.MalTransmissionClassGmLan:
                    return new TransmissionClassGmLan();

                case MalClassType.MalPacket:
                    return new MalPacket(idServer);

                case MalClassType.MalSignal:
                    return new Signal(idServer);

                case MalClassType.MalSignalCanDb:
                    return new SignalCanDb(idServer);

                case MalClassType.MalSignalKwpOnCan:
                    return new SignalKwpOnCan(idServer);

                case MalClassType.MalSignalCcp:
                    return new SignalCcp(idServer);

                case MalClassType.MalSignalXcp:
                    return new SignalXcp(idServer);

                case MalClassType.MalSignalXcpFx:
                    return new SignalXcpFx(idServer);

                case MalClassType.MalSignalUds:
                    return new SignalUds(idServer);

                case MalClassType.MalSignalFlexRay:
                    return new SignalFlexRay(idServer);

                case MalClassType.MalSignalJ1939:
                    return new SignalJ1939(idServer);

                case MalClassType.MalSignalJ1939DiagnosticStatus:
                    return new SignalJ1939DiagnosticStatus(idServer);

                case MalClassType.MalSignalJ1939DiagnosticFmi:
                    return new SignalJ1939DiagnosticFmi(idServer);

                case MalClassType.MalSignalJ1939DiagnosticOc:
                    return new SignalJ1939DiagnosticOc(idServer);

                case MalClassType.MalSignalGmLan:
                    return new SignalGmLan(idServer);

                case MalClassType.MalChannelLinkContainer:
                    return new MalChannelLinkContainer(idServer);

                case MalClassType.MalChannelLink:
                    return new MalChannelLink(idServer);

                case MalClassType.MalEcuConfiguration:
                    return new EcuConfiguration(idServer);

                case MalClassType.MalEcu:
                    return new Ecu(idServer);

                case MalClassType.MalProtocol:
                    return new Protocol(idServer);

                case MalClassType.MalProtocolFreerunning:
                    return new ProtocolFreerunning(idServer);

                case MalClassType.MalProtocolKwpOnCan:
                    return new ProtocolKwpOnCan(idServer);

                case MalClassType.MalProtocolCcp:
                    return new ProtocolCcp(idServer);

                case MalClassType.MalProtocolLin:
                    return new ProtocolLin(idServer);

                case MalClassType.MalProtocolJ1939:
                    return new ProtocolJ1939(idServer);

                case MalClassType.MalProtocolGmLan:
                    return new ProtocolGmLan(idServer);

                case MalClassType.MalMessageListCanDb:
                    return new MessageListCanDb(idServer);

                case MalClassType.MalMessageCanDb:
                    return new MessageCanDb(idServer);

                case MalClassType.MalMessageCanDbMasked:
                    return new MessageCanDbMasked(idServer);

                case MalClassType.MalFrameFlexRay:
                    return new FrameFlexRay(idServer);

                case MalClassType.MalMessageJ1939:
                    return new MessageJ1939(idServer);

                case MalClassType.MalMessageJ1939Diagnostic:
                    return new MessageJ1939Diagnostic(idServer);

                case MalClassType.MalProtocolXcp:
                    return new ProtocolXcp(idServer);

                case MalClassType.MalProtocolXcpCan:
                    return new ProtocolXcpCan(idServer);

                case MalClassType.MalProtocolXcpUdp:
                    return new ProtocolXcpUdp(idServer);

                case MalClassType.MalProtocolXcpTcp:
                    return new ProtocolXcpTcp(idServer);

                case MalClassType.MalProtocolXcpTcpFx:
                    return new ProtocolXcpTcpFx(idServer);

                case MalClassType.MalProtocolXcpFlexRay:
                    return new ProtocolXcpFlexRay(idServer);

                case MalClassType.MalProtocolUds:
                    return new ProtocolUds(idServer);

                case MalClassType.MalProtocolFlexRay:
                    return new ProtocolFlexRay(idServer);

                case MalClassType.MalDiagnosticUnit:
                    return new DiagnosticUnit(idServer);

                case MalClassType.MalDiagnosticJobSequence:
                    return new DiagnosticJobSequence(idServer);

                case MalClassType.MalDiagnosticJob:
                    return new DiagnosticJob(idServer);

                case MalClassType.MalDiagnosticJobParameter:
                    return new DiagnosticJobParameter(idServer);

                case MalClassType.MalProjectSettings:
                    return new MalProjectSettings(idServer);

                case MalClassType.MalProjectParameter:
                    return new MalProjectParameter(idServer);

                // Values without a case leave the switch and reach the null return below, which
                // BuildMalClassList relies on to skip them.
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Builds one MalClass per creatable class type: it makes a sample node, reflects over the
        /// node's public properties, and turns each MalPropertyAttribute whose target overlaps the
        /// requested target into a MalProperty named after the property.
        /// </summary>
        public static void BuildMalClassList(MalClassList classList, MalPropertyTarget target)
        {
            // A local ID server is used because the sample nodes exist only for reflection and are
            // dropped after their properties are read.
            IDServer server = new IDServer();
            System.Array arrClassTypes =
                System.Enum.GetValues(typeof(MalClassType));

            foreach (MalClassType classType in arrClassTypes)
            {
                // Null means the enum value has no node class here, so no class entry is produced
                // for it.
                MalNode node = CreateFromClassType(classType, server);
                if (node == null)
                {
                    continue;
                }

                MalPropertyList propertyList = new MalPropertyList();

                Type type = node.GetType();
                // The properties come from the runtime type of the sample node, so public
                // properties declared on base classes are included for each derived class.
                PropertyInfo[] arrProps = type.GetProperties();
                foreach (PropertyInfo prop in arrProps)
                {
                    object[] arrAttribs =
                        prop.GetCustomAttributes(typeof(MalPropertyAttribute), true);

                    // Each matching attribute on a property yields its own MalProperty, and all of
                    // them share the property's name.
                    foreach (Attribute att in arrAttribs)
                    {
                        MalPropertyAttribute ipemalAtt =
                            (MalPropertyAttribute)att;

                        // PropertyTarget is combined as flags; the attribute is kept when the AND
                        // with target is anything other than Nothing. For example, an attribute
                        // with flags A and B is kept for target B and skipped for a target that
                        // shares neither flag.
                        if ((ipemalAtt.PropertyTarget & target) == MalPropertyTarget.Nothing)
                        {
                            continue;
                        }

                        // CreateProperty may return null, and then this attribute adds nothing to
                        // the list.
                        MalProperty ipemalProp =
                            ipemalAtt.CreateProperty();
                        if (ipemalProp == null)
                        {
                            continue;
                        }

                        // The name comes from the reflected property, so renaming the property
                        // renames the entry in the class list.
                        ipemalProp.Name = prop.Name;
                        propertyList.ChildList.Add(ipemalProp);
                    }
                }

                // A class entry is added even when no property matched, and it then has an empty
                // property list.
                classList.AddClass(new MalClass(classType, propertyList));
            }
        }

        /// <summary>
        /// Liefert eine Liste, mit der die PropertyAttribute aufgeführt werden, welche die UI-Conditions angeben.
        /// </summary>
        /// <returns>Das Dictionary der PropertyAttribute mit den UI-Conditions</returns>
        public static Dictionary<string, MalUiConditionPropertyAttribute> GetUiConditionPropertyAttributeList()
        {
            // Maps property names to their UI-condition attribute by scanning every public
            // property of every type in the assembly that defines MalNode.
            Dictionary<string, MalUiConditionPropertyAttribute> result = new Dictionary<string, MalUiConditionPropertyAttribute>();

            // Only the assembly that defines MalNode is scanned; types from other assemblies are
            // not seen.
            Assembly assemblyToSearch = Assembly.GetAssembly(typeof(MalNode));
            foreach (Type type in assemblyToSearch.GetTypes())
            {
                foreach (PropertyInfo typeProperty in type.GetProperties())
                {
                    // inherit is false, so only attributes declared directly on the property are
                    // found.
                    object[] arrAttribs = typeProperty.GetCustomAttributes(typeof(MalUiConditionPropertyAttribute), false);

                    foreach (MalUiConditionPropertyAttribute attribute in arrAttribs)
                    {
                        // When several types declare a property of the same name with this
                        // attribute, the first one found is kept and later ones are ignored.
                        // GetTypes does not guarantee an order, so which one wins is not fixed.
                        if (!result.ContainsKey(typeProperty.Name))
                        {
                            result.Add(typeProperty.Name, attribute);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Initialize the node based on a given template
        /// </summary>
        /// <param name="initProperties">Specifies if the properties should be initialized</param>
        /// <param name="childIndex">The index as child of the new node</param>
        /// <returns>True if initialisation finished successful</returns>
        public virtual bool InitFromTemplate(bool initProperties, int childIndex)
        {
            // malTemplate is dereferenced without a check, so it must be set before this call; the
            // template's type ID is stored as an attribute before any child is created.
            SetAttribute(ATTRIBUTE_TYPE_ID, this.malTemplate.TypeId);

            // Applies this node's initial data, passing on the property flag and the child index,
            // before any default children are added.
            SetInitData(initProperties, childIndex);
            // A template without a child list has no default children, so initialization ends here
            // with success.
            if (this.malTemplate.TemplateChildList == null)
            {
                return true;
            }

            foreach (MalTemplateChild templateChild in this.malTemplate.TemplateChildList)
            {
                // Template entries that carry no template are skipped and do not count as a
                // failure.
                if (templateChild.Template == null)
                {
                    continue;
                }

                // Each template child contributes DefaultCount instances, and a count of zero or
                // less creates none. For example, DefaultCount 2 under a node with no children
                // creates children with index 1 and then 2.
                for (int i = 0; i < templateChild.DefaultCount; i++)
                {
                    // childList.Count + 1 is the 1-based index of the next child. Each node is
                    // added before the next pass, so the index rises by one per created node, and
                    // the document's ID server keeps IDs unique within the document.
                    MalNode subSystem = CreateFromMalTemplate(templateChild.Template, this.childList.Count + 1, this.documentIdServer);
                    if (subSystem == null)
                    {
                        // The first creation that fails ends initialization with false; children
                        // already added in this call stay attached.
                        return false;
                    }

                    this.AddWithoutUndo(subSystem);
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a possible subsystem list based on the template of this node
        /// </summary>
        /// <param name="subSystemList">List of possible subsystems</param>
        /// <returns>The number of subsystems that can still be added</returns>
        public int BuildPossibleSubSystemList(List<MalNodePossibleChild> subSystemList)
        {
            // Without a template or a template child list nothing can be offered, and zero is
            // reported.
            if (this.malTemplate == null || this.malTemplate.TemplateChildList == null)
            {
                return 0;
            }

            // Remaining capacity is the template maximum minus all current children, visible or
            // not. For example, MaxSubSystemCount 8 with 5 children gives 3; with 8 or more
            // children the result is below 1 and the method returns 0 without touching the list.
            int missingVisibleSubSystemCount = this.malTemplate.MaxSubSystemCount -
                this.childList.Count;

            if (missingVisibleSubSystemCount < 1)
            {
                return 0;
            }

            // Each template child for which CanAddVisibleSubSystem reports a positive count is
            // offered as a candidate under this node.
            foreach (MalTemplateChild templateChild in this.malTemplate.TemplateChildList)
            {
                int count = CanAddVisibleSubSystem(templateChild);

                if (count > 0)
                {
                    subSystemList.Add(new MalNodePossibleChild(this, templateChild, count));
                }
            }

            // Invisible MalNode children act as grouping levels. Their own visible template
            // children are offered too, with the invisible child as the candidate's parent, so
            // they can be filled through this node.
            foreach (AcquisitionNode node in this.childList)
            {
                MalNode child = node as MalNode;

                // Visible children, non-MalNode children and children without template child data
                // are passed over.
                if (child == null || child.Visible || child.MalTemplate == null || child.MalTemplate.TemplateChildList == null)
                {
                    continue;
                }

                foreach (MalTemplateChild templateChild in child.MalTemplate.TemplateChildList)
                {
                    // Only visible templates are offered from inside invisible children.
                    if (!templateChild.Template.Visible)
                    {
                        continue;
                    }

                    int count = child.CanAddVisibleSubSystem(templateChild);
                    
                    if (count > 0)
                    {
                        subSystemList.Add(new MalNodePossibleChild(child, templateChild, count));
                    }
                }
            }

            // Returns this node's remaining capacity, not the number of candidates added; each
            // candidate carries its own count.
            return missingVisibleSubSystemCount;
        }

        #region Allgemeine Methoden
        /// <summary>
        /// Liefert eine Channel List welche alle zugelassenen Channels
        /// des Configuration-Baumes enthält.
        /// </summary>
        /// <returns>Die Channel List</returns>
        public System.Collections.IList BuildChannelLinkList()
        {
            // Channels are taken from the enclosing MalSystem; without one an empty channel list
            // is returned.
            MalSystem system = GetParentSystem();
            if (system == null)
            {
                return new ChannelList();
            }
            // The list from LocalChannelArray is filtered in place with RemoveAt below and then
            // returned.
            IList channelList = system.LocalChannelArray;

            IList linkList = new MalNodeList();
            // Collects this node's existing channel links so that channels which are already
            // linked can be left out.
            foreach (AcquisitionNode node in this.childList)
            {
                if (node.AcquisitionNodeType == AcquisitionNodeType.NODE_TYPE_MAL_CHANNEL_LINK)
                {
                    linkList.Add(node as MalNode);
                }

            }
            // Walking backwards keeps the indexes still to be visited valid when RemoveAt shifts
            // later entries. For example, with three channels, removing index 2 leaves indexes 0
            // and 1 unchanged.
            for (int i = channelList.Count - 1;
                 i >= 0;
                 i--)
            {
                // Each entry is cast to Channel, so the list must hold Channel objects only.
                Channel channel = (Channel)channelList[i];
                // A channel is removed when it is inactive, when IsChannelLinkable rejects it, or
                // when a link already carries its ID. Each removal is followed by continue or
                // break, so no index is removed twice.
                if (!channel.Active)
                {
                    channelList.RemoveAt(i);
                    continue;
                }

                if (!IsChannelLinkable(channel))
                {
                    channelList.RemoveAt(i);
                    continue;
                }

                foreach (MalChannelLink link in linkList)
                {
                    if (channel.ID == link.ChannelId)
                    {
                        channelList.RemoveAt(i);
                        // Leaves the link loop at once so the same index is not removed a second
                        // time by another link.
                        break;
                    }
                }
            }

            return channelList;
        }

        /// <summary>
        /// Subclasses override this to limit the channels BuildChannelLinkList offers; the base
        /// version accepts every channel.
        /// </summary>
        public virtual bool IsChannelLinkable(IMalChannel channel)
        {
            return true;
        }

        /// <summary>
        /// Returns the system to which this node belongs to.
        /// </summary>
        /// <returns>Object</returns>
        protected MalSystem GetParentSystem()
        {
            // The walk starts at this node itself, so a MalSystem returns itself; if no node up
            // the parent chain is a MalSystem the result is null.
            IParamObject parent = this;

            while (parent != null)
            {
                if (parent is MalSystem)
                {
                    return parent as MalSystem;
                }

                parent = parent.Parent;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Sets the node linked to this node.
        /// </summary>
        /// <param name="linkedNode">The linked node</param>
        public virtual void SetLinkedNode(MalNode linkedNode)
        {
        }

        #region MalNodeDeletionEventListener
        /// <summary>
        /// Event raised at the request of a node that may be deleted. If one listener doesn't permit the deletion, it cannot be deleted.
        /// </summary>
        public event MalNodeDeletionEventHandler MalNodeDeletion
        {
            // Adds the handler without a lock: it combines the handler with the current delegate
            // and publishes the result only if the field still holds the delegate it read.
            add
            {
                MalNodeDeletionEventHandler priorHandler = malNodeDeletionEventHandler;
                MalNodeDeletionEventHandler newHandler =
                    (MalNodeDeletionEventHandler)Delegate.Combine(priorHandler, value);
                MalNodeDeletionEventHandler origHandler =
                    System.Threading.Interlocked.CompareExchange(
                        ref malNodeDeletionEventHandler, newHandler, priorHandler);

                // If another thread changed the field in between, CompareExchange returns that
                // newer delegate, and the loop combines against it and retries. The cast to object
                // makes this a reference comparison rather than the delegate equality operator.
                while (origHandler != (object)priorHandler)
                {
                    priorHandler = origHandler;
                    newHandler =
                        (MalNodeDeletionEventHandler)Delegate.Combine(origHandler, value);
                    origHandler =
                        System.Threading.Interlocked.CompareExchange(
                            ref malNodeDeletionEventHandler, newHandler, priorHandler);
                }
            }

            // Removal uses the same retry loop with Delegate.Remove; removing a handler that was
            // never added leaves the delegate unchanged.
            remove
            {
                MalNodeDeletionEventHandler priorHandler = malNodeDeletionEventHandler;
                MalNodeDeletionEventHandler newHandler =
                    (MalNodeDeletionEventHandler)Delegate.Remove(priorHandler, value);
                MalNodeDeletionEventHandler origHandler =
                    System.Threading.Interlocked.CompareExchange(
                        ref malNodeDeletionEventHandler, newHandler, priorHandler);

                while (origHandler != (object)priorHandler)
                {
                    priorHandler = origHandler;
                    newHandler =
                        (MalNodeDeletionEventHandler)Delegate.Remove(origHandler, value);
                    origHandler =
                        System.Threading.Interlocked.CompareExchange(
                            ref malNodeDeletionEventHandler, newHandler, priorHandler);
                }
            }
        }
        #endregion

        /// <summary>
        /// Checks in order: a parent must exist, nodes without a template follow the simpler rule
        /// below, templated nodes must respect the parent template's minimum counts, and last the
        /// deletion listeners may veto. An exception from a listener counts as a refusal.
        /// </summary>
        public override bool CanDelete()
        {
            // every node should have a parent
            IParamObject parent = Parent;
            if (parent == null)
            {
                return false;
            }

            // test if this node can be deleted if it has no template
            if (malTemplate == null)
            {
                // A MalSystem without a template may be deleted whenever it has a parent.
                if (this is MalSystem)
                {
                    return true;
                }

                // deletion of a node without template is only permitted if the parent has a template
                return ((MalNode)parent).malTemplate != null;
            }

            // test if this node can be deleted if it has a template and if the template allows that

            // node needs a parent with template
            if (!(parent is MalNode))
            {
                // A templated node whose parent is not a MalNode is never deletable.
                return false;
            }

            MalNode parentNode = parent as MalNode;
            MalTemplate parentTemplate = parentNode.MalTemplate;
            if (parentTemplate == null)
            {
                return false;
            }

            // is deleting this node the violation of the parent's minimal system of subsystem count?
            if (parentTemplate.MinSubSystemCount >= parentNode.ChildList.Count)
            {
                // The parent's child count still includes this node. For example, with
                // MinSubSystemCount 2 and two children, 2 >= 2 refuses the deletion, while three
                // children let the checks go on.
                return false;
            }

            // Looks up the entry in the parent's template that matches this node's type ID.
            MalTemplateChild childTemplate = parentTemplate.FindTemplateChild(malTemplate.TypeId);

            if (childTemplate == null)
            {
                // Without a matching entry there is no per-type minimum, and deletion is allowed
                // without asking the listeners.
                return true;
            }

            // is deleting this node the violation of the parent's minimal instance count to this node's template?
            if (parentNode.GetChildrenCount(malTemplate) <= childTemplate.MinCount)
            {
                // The count of the parent's children with this template includes this node. For
                // example, with MinCount 1 and one such child, 1 <= 1 refuses the deletion.
                return false;
            }

            // No subscribed listener means nothing can veto.
            if (null == malNodeDeletionEventHandler)
            {
                return true;
            }

            // the special test of the node
            try
            {
                // Each listener can set CancelDeletion; since the multicast delegate shares one args
                // object, the final value reflects all listeners that ran.
                MalNodeDeletionEventArgs args = new MalNodeDeletionEventArgs();
                malNodeDeletionEventHandler(this, args);
                return !args.CancelDeletion;
            }
            catch (Exception ex)
            {
                // The failure is traced with the node's name, and the deletion is refused.
                IpeTrace.Trace(IpeTrace.Severity.Error,
                    IpeTrace.Filter.Base,
                    "MAL",
                    "CanDelete {0}: {1}",
                    Name, ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Deletes the given node from the MAL tree
        /// </summary>
        /// <param name="node">Node to delete</param>
        /// <param name="checkCanDelete">True if it should be checked if the node can be deleted at all</param>
        public virtual void DeleteChildNode(MalNode node, bool checkCanDelete = true)
        {
            // Prüfen, ob Node gelöscht werden darf.
            if (checkCanDelete)
            {
                // A node that refuses deletion is left alone silently; nothing is recorded and
                // nothing changes.
                if (!node.CanDelete())
                {
                    return;
                }
            }

            // The recorder state is saved so that the finally block can restore it even if a
            // cleanup step throws.
            bool recorderActive = ScriptRecorder.RecorderActive;

            try
            {
                // The whole deletion is recorded as one command, and channels get their own
                // command name.
                object[] parameter = new object[] { node };

                // Bei Channels gelten Sonderregeln.
                if (node is Channel)
                {
                    RecordCommand("DeleteChannel", parameter);
                }
                else
                {
                    RecordCommand("DeleteSubSystem", parameter);
                }

                // The steps below run with the recorder inactive, so the single command above
                // stands for the whole deletion.
                ScriptRecorder.RecorderActive = false;

                // Zum Schluss Node im Model-Tree entfernen
                // der Node inkl. aller Childs wird gelöscht
                node.Cleanup();

                // The node's extension gets its own cleanup hook, but only when an extension is
                // present.
                if (node.malNodeExtension != null)
                {
                    node.malNodeExtension.CleanupBeforeUserDelete();
                }

                // alle MalNodes unterhalb des MalNodes können jetzt aufgeräumt werden
                ParamObjectList childNodes = (ParamObjectList)node.GetChildListWithType(typeof(MalNode), true);

                // Every MalNode below the deleted node is cleaned up, deleted and announced before
                // the node itself, so their change notifications come first.
                foreach (MalNode childNode in childNodes)
                {
                    childNode.Cleanup();
                    childNode.EditDelete();

                    childNode.FireNodeChange(ConfigurationActions.Deleted);
                }

                // The node is announced as deleted before it is detached from this parent, and
                // HandleChildDeletion runs after the removal.
                node.EditDelete();
                node.FireNodeChange(ConfigurationActions.Deleted);
                this.RemoveChild(node);

                HandleChildDeletion();

                // Configuration-level listeners are told last, with the deleted node's group.
                if (Configuration != null)
                {
                    Configuration.FireConfigurationChange(node.AcquisitionNodeGroup,
                        ConfigurationActions.Deleted);
                }
            }
            finally
            {
                // The saved recorder state is restored on both success and exception.
                ScriptRecorder.RecorderActive = recorderActive;
            }
        }

        /// <summary>
        /// Looks only at the first level of MalNode children. Clearing is allowed when there is at
        /// least one child and every visible child can be deleted; an invisible child that cannot
        /// be deleted does not block, because EditClear empties it instead.
        /// </summary>
        public override bool CanClear()
        {
            // alle MalNodes, welche nicht invisible sind (die 'erste' Generation, mehr als 1 Mal pro Node möglich) holen:
            ParamObjectList childNodes = (ParamObjectList)GetChildListWithType(typeof(MalNode), false);

            foreach (MalNode childNode in childNodes)
            {
                // welcher nicht gelöscht werden kann...
                if (!childNode.CanDelete() && childNode.Visible)
                {
                    return false;
                }
            }

            // With no MalNode children this is false, and EditClear then does nothing.
            return childNodes.Count > 0;
        }

        public override void EditClear()
        {
            if (!CanClear())
            {
                return;
            }

            // This is the same first-level child list that CanClear checked.
            ParamObjectList childNodes = (ParamObjectList)GetChildListWithType(typeof(MalNode), false);

            bool recorderActive =
                ScriptRecorder.RecorderActive;

            try
            {
                // A single Clear command stands for the whole operation and is recorded before
                // recording is turned off.
                if (childNodes.Count > 0)
                {
                    RecordCommand("Clear", null);
                }
                ScriptRecorder.RecorderActive = false;

                foreach (MalNode childNode in childNodes)
                {
                    // An invisible child that cannot itself be deleted is kept and emptied. Its
                    // children are deleted from last to first so that removals do not shift
                    // indexes still to be visited.
                    if (!childNode.Visible && !childNode.CanDelete())
                    {
                        int childCount = childNode.ChildList.Count;
                        for (int i = childCount - 1; i >= 0; i--)
                        {
                            MalNode deleteNode = childNode.ChildList[i] as MalNode;

                            // Each grandchild goes through DeleteChildNode with its own CanDelete
                            // check, so grandchildren that refuse stay in place.
                            childNode.DeleteChildNode(deleteNode);
                        }
                    }
                    else
                    {
                        // All other children, including invisible ones that can be deleted, are
                        // deleted whole; DeleteChildNode checks CanDelete again and skips a child
                        // that refuses.
                        DeleteChildNode(childNode);
                    }
                }
            }
            finally
            {
                ScriptRecorder.RecorderActive = recorderActive;
            }
        }

        /// <summary>
        /// Asks the node whether it is suitable for a change to the given other template
        /// </summary>
        /// <param name="changeTemplate">Template for view details</param>
        /// <returns>True if suitable for the change, else false</returns>
        public bool IsSuitableForChangeComponent(MalTemplate changeTemplate)
        {
            // check component
            if (!changeTemplate.IsSuitableForChangeComponent(this.CanDelete()))
            {
                return false;
            }

            // check less important rules
            string methodName = this.malTemplate.ChangeValidation;
            // ChangeValidation names a method that is called by reflection with the target
            // template's type name. A null or empty string as result means the change is
            // acceptable, and any text refuses it; without a named method only the component check
            // applies.
            if (!string.IsNullOrEmpty(methodName))
            {
                try
                {
                    return string.IsNullOrEmpty((string)Extension.GetType().InvokeMember(
                        methodName, BindingFlags.InvokeMethod, null, this.malNodeExtension,
                        new object[] { changeTemplate.TypeName }));
                }
                catch (Exception exc)
                {
                    // When the reflective call throws, the error is traced and control falls
                    // through to the return true below.
                    IpeTrace.Trace(IpeTrace.Severity.Error,
                        IpeTrace.Filter.Base,
                        "MAL",
                        "{0}: ChangeComponentValidationn {1}: {2}",
                        Name,
                        methodName,
                        exc.Message);
                }
            }

            // Reached when no validation method is named or when calling it threw.
            return true;
        }
    }
}
