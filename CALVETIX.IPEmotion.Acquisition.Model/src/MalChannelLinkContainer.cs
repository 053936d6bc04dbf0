/*
 * Container node whose children are MalChannelLink nodes. EditPaste screens pasted links: it
 * resolves the linked channel, or looks it up by id and name when the link has none. It then drops
 * the paste if IsChannelLinkable refuses the channel or a child already links it, and otherwise
 * passes it to the base paste. Sources that are not links go straight to the base.
 * IsChannelLinkable asks the subscribers of ChannelLinkSelection: with no subscribers every
 * channel is allowed, and an exception in a handler denies it. Optimize removes links with no
 * channel or an inactive channel. BuildChannelCrossReference records this container against every
 * matching channel entry before recursing through the base.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    ///  Container für Links auf Channels(können nur von bewegungRtDynDefs stammen!!)
    /// </summary>
    public class MalChannelLinkContainer : MalNode, IMalChannelLinkContainer
    {
        #region Constructor/Destructor

        public MalChannelLinkContainer()
        {
        }

        public MalChannelLinkContainer(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion

        #region IMalNode Member

        /// <summary>
        /// get group id
        /// </summary>
        /// <returns>GroupType</returns>
        public override GroupType GetGroup()
        {
            return GroupType.ChannelLinkContainer;
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_MAL_CHANNEL_LINK_CONTAINER; }
        }
        #endregion

        /// <summary>
        /// The original source node, not the looked-up channel, is what reaches base.EditPaste once
        /// all checks pass.
        /// </summary>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            MalChannelLink malChannelLink = sourceNode as MalChannelLink;
            if (malChannelLink != null)
            {
                Channel channel = malChannelLink.LinkedChannel as Channel;
                if (channel == null)
                {
                    // linked channel has been deleted AND recreated
                    // determine whether link should be resolved now
                    channel = Configuration.GetChannelByIdAndName(malChannelLink.ChannelId, malChannelLink.ChannelName, null);
                    // Without a match by id and name, the paste is dropped silently.
                    if (channel == null)
                    {
                        return;
                    }
                }

                if (!IsChannelLinkable(channel))
                {
                    // channel can't be linked from here
                    return;
                }

                // check wether the linked channel is already pasted in the channel link container
                int maxI = childList.Count - 1;
                // Compares channel objects by reference. Any child that already links the same
                // channel cancels the paste, so pasting never adds a second link to one channel
                // here.
                for (int i = maxI; i >= 0; i--)
                {
                    MalChannelLink current = childList[i] as MalChannelLink;
                    if ((current != null) && (current.LinkedChannel == channel))
                    {
                        return;
                    }
                }
            }

            // paste new channel link
            base.EditPaste(sourceNode, insertIndex);
        }

        #region IMalNode Member

        public override bool IsChannelLinkContainer()
        {
            return true;
        }

        #endregion

        public override int ShownInSetupTree()
        {
            return (int)MoperTreeViewOrder.MOPER_TREE_LIST_CHANNEL_LINK;
        }

        /// <summary>
        /// Without a template, the child count is reported for levels 0 and 1. With a template, it
        /// is reported up to the template's InfoLevel. Example: with InfoLevel 2, level 3 yields 0.
        /// </summary>
        public override int GetChildCountInfo(int level)
        {
            if (malTemplate == null)
            {
                if (level <= 1)
                    return childList.Count;
            }
            else if (level <= malTemplate.InfoLevel)
            {
                return childList.Count;
            }

            return 0;
        }

        /// <summary>
        /// All handlers share one event-args object, so the returned Allowed is whatever the last
        /// handler left. If a handler throws, the remaining handlers do not run, a warning is
        /// traced, and the channel is denied.
        /// </summary>
        public override bool IsChannelLinkable(IMalChannel channel)
        {
            if (ChannelLinkSelection == null)
            {
                // we have no constraints
                return true;
            }

            // raise event for checking permission
            try
            {
                ChannelAliasSelectionEventArgs e = new ChannelAliasSelectionEventArgs(channel);
                ChannelLinkSelection(this, e);
                return e.Allowed;
            }
            catch (Exception ex)
            {
                CALVETIX.Shared.Base.ErrorHandling.IpeTrace.Trace(CALVETIX.Shared.Base.ErrorHandling.IpeTrace.Severity.Warning, CALVETIX.Shared.Base.ErrorHandling.IpeTrace.Filter.Warning, "MAL", "IsChannelLinkable {0}: {1}", Name, ex.ToString());
            }
            return false;
        }

        public event ChannelAliasSelectionEventHandler ChannelLinkSelection;

        /// <summary>
        /// Walks backward, so RemoveAt does not shift children that are still to be visited. A
        /// status line is added for each removed link before the base pass runs.
        /// </summary>
        public override void Optimize()
        {
            int maxJ = childList.Count - 1;
            for (int j = maxJ; j >= 0; j--)
            {
                MalChannelLink chLink = childList[j] as MalChannelLink;
                if (chLink != null)
                {
                    if ((chLink.LinkedChannel == null) || (chLink.LinkedChannel.Active == false))
                    {
                        AddStatusInformation(string.Format("Opt: {0} wurde entfernt", chLink.Name));
                        childList.RemoveAt(j);
                    }
                }
            }
            base.Optimize();
        }

        #region IRecordable Members

        // Erlaubte Kommandos
        private static Dictionary<string, string> commands = null;

        // statische Kommandoliste
        private static bool commandListInited = false;

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);

                    // Kommandoliste abgeschlossen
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

        /// <summary>
        /// Adds the cross references of the linked channels to the given list.
        /// </summary>
        public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
        {
            // Every link is compared with every entry, so one link can add cross references to
            // several entries. Task and AdditionalInformation come from the link's template, while
            // Type comes from this container's template.
            IParamObjectList channelLinkList = GetChildListWithType(typeof(MalChannelLink), false);
            CrossReference newCR;

            // search all assigned channels
            foreach (MalChannelLink link in channelLinkList)
            {
                foreach (ChannelCrossReference _ChannelCR in channelCrossReferenceList)
                {
                    if ((IpeMotionNode)link.LinkedChannel == _ChannelCR.SourceChannel)
                    {
                        // make crossreference for this measure task/profile generator and add to channel
                        newCR = new CrossReference();
                        newCR.TargetNode = this;
                        // Type is left unset if this container has no template.
                        if (malTemplate != null)
                            newCR.Type = malTemplate.CreationCaption;
                        newCR.Task = link.MalTemplate.Description;
                        newCR.AdditionalInformation = link.MalTemplate.CreationCaption;

                        _ChannelCR.AddCrossReference(newCR);
                    }
                }
            }

            // loop recursiv to find channellinks in subnodes
            base.BuildChannelCrossReference(channelCrossReferenceList);
        }
    }
}
