/*
 * A tree node that stands in for a channel held elsewhere. It stores the channel's id and name as
 * the values "channelId" and "channelName", finds the live Channel by that id in InitId, and
 * passes through the channel's name, state, unit and reference data. Under a MalService ancestor,
 * the link takes a global handle on the channel, which SetLinkedNode or Cleanup release again. The
 * link listens to the channel's NodeChanged event: if the channel is deleted, the link removes
 * itself from its container and is recorded as broken, together with a
 * BrokenMalChannelLinkExtraInfo holding its former child index. A rename refreshes the stored
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", MessageId = "basicConfigList")]
    public class MalChannelLink : MalNode, IMalChannelLink
    {
        /// <summary>
        /// The live channel, found from ChannelId. It is null until InitId finds a match or
        /// SetLinkedNode is called.
        /// </summary>
        private Channel linkedChannel;
        /// <summary>
        /// True while this link holds a global handle on linkedChannel. The handle is taken only
        /// when the link has a MalService ancestor, and this flag decides whether Cleanup and
        /// SetLinkedNode must release it.
        /// </summary>
        private bool serviceLink;

        #region Constructor/Destructor

        public MalChannelLink()
        {
        }
        public MalChannelLink(IDServer idServer)
            : base(idServer)
        {
        }

        ~MalChannelLink()
        {
        }
        #endregion

        /// <summary>
        /// free resources
        /// </summary>
        protected override void Cleanup()
        {
            // Unsubscribes and releases the handle only if a channel was resolved, because an
            // unresolved link holds neither.
            if (linkedChannel != null)
            {
                linkedChannel.NodeChanged -= OnChannelChanged;

                if (serviceLink)
                {
                    linkedChannel.DecGlobalHandles(true, this);
                }
            }
        }

        #region IMalNode Member

        /// <summary>
        /// get group id
        /// </summary>
        /// <returns>GroupType</returns>
        public override GroupType GetGroup()
        {
            return GroupType.ChannelLink;
        }

        #endregion

        /// <summary>
        /// Gets or sets the Channel name
        /// </summary>
		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override string Name
        {
            // Reads the live channel name, which is empty while the link is unresolved.
            // ChannelName instead falls back to the stored value.
            get
            {
                if (linkedChannel == null)
                {
                    return string.Empty;
                }
                return linkedChannel.Name;
            }
            set
            {
                // Namensänderung ist nicht zulässig
            }
        }

        /// <summary>
        /// get/set channel active
        /// </summary>
        public override bool Active
        {
            // Mirrors the linked channel's state, so an unresolved link counts as inactive. The
            // setter ignores any value.
            get
            {
                if (linkedChannel == null)
                    return false;

                return linkedChannel.Active;
            }
            set
            {
            }
        }

        /// <summary>
        /// Refuses pastes of any group into a link.
        /// </summary>
        public override bool CanPaste(GroupType group)
        {
            return false;
        }

        /// <summary>
        /// Runs the base paste first, then copies only the stored id and name from a source link.
        /// The source's linkedChannel reference is not copied here.
        /// </summary>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            base.EditPaste(sourceNode, insertIndex);

            MalChannelLink source = sourceNode as MalChannelLink;
            if (source == null)
            {
                return;
            }

            // ID übertragen
            ChannelId = source.ChannelId;
            // Namen übertragen
            SetOrAddValue("channelName", source.ChannelName);
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_MAL_CHANNEL_LINK; }
        }

        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get { return AcquisitionNodeGroups.ChannelLink; }
        }

        public override bool IsChannelLink()
        {
            return true;
        }
        /// <summary>
        /// Gets or sets the id of the linked channel.
        /// </summary>
        /// <value>The id of the linked channel.</value>
        public int ChannelId
        {
            // Stored as the value "channelId", with 0 when it is absent. InitId uses this id, not
            // an object reference, to find the channel again.
            get { return (int)GetValue("channelId", 0); }
            set { SetOrAddValue("channelId", value); }
        }

        public IMalNode LinkedChannel
        {
            get { return linkedChannel; }
            // The setter works in this order: it does nothing for the same object, then checks
            // permission through the parent's IsChannelLinkable (throwing before any state
            // changes), relinks, sends a ConfiguredRtInit change notification, and finally records
            // the script step. The value is passed on as a MalNode, and SetLinkedNode then casts
            // it to Channel.
            set
            {
                if (value == linkedChannel)
                {
                    return;
                }

                // Falls ich bereits einen Parent habe kontrollieren daß ich verlinkt werden kann
                if (parent != null)
                {
                    if (!((MalNode)parent).IsChannelLinkable(value as IMalChannel))
                        throw new InvalidOperationException(Properties.Resources.CHANNEL_NOT_LINKABLE);
                }

                SetLinkedNode(value as MalNode);

                FireNodeChange(ConfigurationActions.ConfiguredRtInit);

                if (ScriptRecorder.RecorderActive)
                {
                    RecordSetValue("LinkedChannel", value);
                }
            }
        }

        public string ChannelName
        {
            get
            {
                // Falls back to the stored name while the link is unresolved, so a link whose
                // channel is gone still shows a name.
                return (linkedChannel == null) ? (string)GetValue("channelName", string.Empty) : linkedChannel.Name;
            }
        }

        public int IndexInLinkList
        {
            // One-based position among the parent's children, or 0 without a parent.
            get
            {
                if (parent == null)
                    return 0;

                return ((AcquisitionNode)parent).ChildList.IndexOf(this) + 1;
            }
            set
            {
                //diese Variable gibt am Ende die Änderung an. Deshalb auf den InitWert stellen.
                int indexOld = IndexInLinkList;

                if (value == indexOld)
                    return;

                if (parent == null) return;

                indexOld--;

                // Converts the one-based target to a zero-based slot. Values at or below 0 go to
                // the first slot, and values at or beyond the child count go to the last slot.
                // Example: with five children and this link at position 2, a value of 4 removes
                // the link from index 1 and inserts it at index 3.
                if (value <= 0)
                    value = 0;
                else if (value >= ((AcquisitionNode)parent).ChildList.Count)
                    value = ((AcquisitionNode)parent).ChildList.Count - 1;
                else
                    value--;

                ((AcquisitionNode)parent).ChildList.RemoveAt(indexOld);
                ((AcquisitionNode)parent).ChildList.Insert(value, this);

                // Selection moves to the child that now occupies the link's old slot. In the
                // example above, that is the node shifted into index 1.
                Selected = false;
                ((AcquisitionNode)((AcquisitionNode)parent).ChildList[indexOld]).Selected = true;

                // Listeners see the reorder as one notification carrying both Created and Deleted.
                FireNodeChange(ConfigurationActions.Created | ConfigurationActions.Deleted);
            }
        }

        /// <summary>
        /// These pass-through properties return the linked channel's data, or an empty string while
        /// the link is unresolved.
        /// </summary>
        public string ChannelComment
        {
            get { return linkedChannel == null ? string.Empty : linkedChannel.Comment; }
        }

        public string ChannelUnit
        {
            get { return linkedChannel == null ? string.Empty : linkedChannel.PhysicalUnit; }
        }

        public string ChannelSampleRate
        {
            get { return linkedChannel == null ? string.Empty : linkedChannel.SampleRateString; }
        }

        public string ChannelReference
        {
            get { return linkedChannel == null ? string.Empty : linkedChannel.Reference; }
        }

        public string ChannelReferencePart1
        {
            get { return linkedChannel == null ? string.Empty : linkedChannel.ReferencePart1; }
        }

        public string ChannelReferencePart2
        {
            get { return linkedChannel == null ? string.Empty : linkedChannel.ReferencePart2; }
        }

        public string ChannelReferencePart3
        {
            get { return linkedChannel == null ? string.Empty : linkedChannel.ReferencePart3; }
        }

        public string Source
        {
            get { return linkedChannel == null ? string.Empty : linkedChannel.Source; }
        }

        public string ConnectionInfo
        {
            get { return linkedChannel == null ? string.Empty : linkedChannel.ConnectionInfo; }
        }

        public bool ServiceLink
        {
            get { return serviceLink; }
        }

        /// <summary>
        /// Resolves the link after the base ID setup. It scans the parent system's local channel
        /// array for the first channel whose ID equals ChannelId. On a match it refreshes the
        /// stored name, takes a global handle at this link's SampleRateValue when under a
        /// MalService, and subscribes to NodeChanged. With no match nothing changes and the stored
        /// name stays. GetParentSystem must return a system here, because its result is used
        /// directly.
        /// </summary>
        public override void InitId(IDServer idServer)
        {
            base.InitId(idServer);

            MalSystem malSys = GetParentSystem();

            System.Collections.IList list = malSys.LocalChannelArray;
            // The foreach casts each element of the list to Channel.
            foreach (Channel ch in list)
            {
                if (ch.ID == ChannelId)
                {
                    linkedChannel = ch;
                    SetOrAddValue("channelName", ch.Name);
                    if (GetAncestorWithType(typeof(MalService)) != null)
                    {
                        serviceLink = true;
                        // Rtsh
                        linkedChannel.IncGlobalHandles(SampleRateValue);
                    }
                    linkedChannel.NodeChanged += OnChannelChanged;
                    break;
                }
            }
        }

        /// <summary>
        /// Remaps only the stored id and leaves linkedChannel as it is. Example: with ChannelId 7,
        /// HandleIdChange(7, 12) sets 12 and returns true, while HandleIdChange(3, 12) returns
        /// false.
        /// </summary>
        public bool HandleIdChange(int idOld, int idNew)
        {
            bool changed = false;
            if (idOld == ChannelId)
            {
                ChannelId = idNew;
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Switches the link to another node. After the old channel is released, the new node's ID
        /// and name are stored, its NodeChanged event is subscribed, and a new handle is taken if
        /// the link now has a MalService ancestor. linkedNode must be a Channel, because the cast
        /// to Channel throws otherwise.
        /// </summary>
        public override void SetLinkedNode(MalNode linkedNode)
        {
            // remove change handler
            if (linkedChannel != null)
            {
                // Unsubscribes first so the old channel stops notifying this link. A global handle
                // taken on the old channel is released here.
                linkedChannel.NodeChanged -= OnChannelChanged;

                if (serviceLink)
                {
                    linkedChannel.DecGlobalHandles(true, this);
                    serviceLink = false;
                }
            }

            // fill in new data from linked node
            ChannelId = linkedNode.ID;
            linkedChannel = (Channel)linkedNode;
            SetOrAddValue("channelName", linkedNode.Name);

            // add change handler for linked node
            linkedChannel.NodeChanged += OnChannelChanged;

            // Rtsh
            if (GetAncestorWithType(typeof(MalService)) != null)
            {
                serviceLink = true;
                linkedChannel.IncGlobalHandles(SampleRateValue);
            }
        }

        /// <summary>
        /// Deletion takes precedence over the other flags and returns early, so a combined Deleted
        /// and NameChanged event does not refresh the name. The link removes itself from a MalNode
        /// parent and is recorded as a broken link under the still-stored ChannelId.
        /// </summary>
        private void OnChannelChanged(Object sender, AcquisitionNodeChangedEventArgs e)
        {
            // only channel deletion is relevant because channels can't be moved,
            // all links to them are removed at the channel before changing index
            if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted)
            {
                MalNode channelContainer = parent as MalNode;
                if (channelContainer != null)
                {
                    // Read before DeleteChildNode, while the link is still a child, so the
                    // broken-link record keeps the link's former position.
                    int childIndex = channelContainer.GetChildIndex(this);

                    // delete link
                    channelContainer.DeleteChildNode(this, true);

                    // take care of unresolvable link
                    IpeMotionNode.AddBrokenLink(channelContainer, ChannelId, new BrokenMalChannelLinkExtraInfo(this, childIndex));
                }
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
            {
                if (linkedChannel == null)
                {
                    SetOrAddValue("channelName", string.Empty);
                }
                else
                {
                    SetOrAddValue("channelName", linkedChannel.Name);
                }
            }
        }

        /// <summary>
        /// Drops only the subscription to the channel; the global handle is left to Cleanup and
        /// SetLinkedNode.
        /// </summary>
        protected override void RemoveChangeNotification()
        {
            if (linkedChannel != null)
            {
                linkedChannel.NodeChanged -= OnChannelChanged;
            }

            base.RemoveChangeNotification();
        }

        #region IRecordable Members
        // Erlaubte Kommandos
        private static Dictionary<string, string> commands = null;

        // statische Kommandoliste
        static bool commandListInited = false;

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The flag, not a null check, guards the one-time build. Add throws
                // ArgumentException if the base list already contains a LinkedChannel key.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add("LinkedChannel", "GetInterface(\"IChannelLink\").LinkedChannel");
                    commandListInited = true;
                }
                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            return (base.HierarchieToScriptCode());
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return base.CommandToVBScriptCode(command, parameter, hier);
        }
        #endregion

    }

    /// <summary>
    /// Subitem für einen nicht zuordbaren, gelöschten Channel
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Link")]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification="Referenced by IPEManager")]
    public class BrokenMalChannelLinkExtraInfo
    {
        /// <summary>
        /// Captures the removed link and its child index at deletion time. Both stay fixed
        /// afterwards, because the setters are private.
        /// </summary>
        public BrokenMalChannelLinkExtraInfo(MalChannelLink channelLink, int index)
        {
            ChannelLink = channelLink;
            Index = index;
        }

        #region Public Properties
        public MalChannelLink ChannelLink
        {
            get;
            private set;
        }

        public int Index
        {
            get;
            private set;
        }
        #endregion
    }
}
