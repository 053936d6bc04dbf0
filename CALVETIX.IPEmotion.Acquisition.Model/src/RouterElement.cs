/*
 * Models one element of a router that links a source channel to a target channel, which must be an
 * output channel, plus an optional end value kept as raw bytes. Channel links are stored as IDs
 * and names in the node's parameter store, while the private Channel fields cache the resolved
 * channel objects. The ID setters move the NodeChanged subscription to the new channel, and the
 * two handlers keep the stored names current, record broken links when a channel goes away, and
 * recompute status. Each element sits in a RouterElementArray whose parent is a Router, and
 * deletion, paste, selection, cross references and the script path all go through that chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class RouterElement : AcquisitionNode
    {
        #region public
        #region fields
        /// <summary>
        /// Keys under which this element's values live in the parameter store; the same keys are
        /// listed in KnownProperties.
        /// </summary>
        public const string PARAMETER_SOURCE_CHANNEL = "sourceChannel";
        public const string PARAMETER_TARGET_CHANNEL = "targetChannel";
        public const string PARAMETER_SOURCE_CHANNEL_NAME = "sourceChannelName";
        public const string PARAMETER_TARGET_CHANNEL_NAME = "targetChannelName";
        public const string PARAMETER_END_VALUE_STATUS = "endValueStatus";
        public const string PARAMETER_END_VALUE = "endValue";

        /// <summary>
        /// Cached channel objects and the ones whose NodeChanged events this element listens to;
        /// the getters fill them lazily from the stored IDs, and the ID setters, paste, the change
        /// handlers and broken-link resolution replace them.
        /// </summary>
        private Channel sourceChannel;
        private Channel targetChannel;
        #endregion

        #region Properties

        public Channel SourceChannel
        {
            get
            {
                // Only looks up while the cache is empty and a configuration exists, so a failed
                // lookup (null) is tried again on the next read.
                if (sourceChannel == null && Configuration != null)
                {
                    sourceChannel = Configuration.GetChannelById(SourceChannelId);
                }

                return sourceChannel;
            }
            set
            {
                // Without a configuration the assignment is ignored and no ID is stored.
                if (Configuration == null)
                {
                    return;
                }
                // Clearing an unset link, or assigning a channel whose ID is already stored,
                // changes nothing and records nothing.
                if (value == null && SourceChannelId == 0)
                {
                    return;
                }
                if (value != null && SourceChannelId == value.ID)
                {
                    return;
                }
                // The SourceChannelId setter does the resubscription, name storage and status
                // update; only after that is the channel passed to RecordSetValue under the source
                // key, with null mapped to ID 0.
                SourceChannelId = value == null ? 0 : value.ID;

                RecordSetValue(PARAMETER_SOURCE_CHANNEL, value);
            }
        }

        public Channel TargetChannel
        {
            get
            {
                if (targetChannel == null && Configuration != null)
                {
                    targetChannel = Configuration.GetChannelById(TargetChannelId);
                }

                return targetChannel;
            }
            set
            {
                if (Configuration == null)
                {
                    return;
                }
                if (value == null && TargetChannelId == 0)
                {
                    return;
                }
                if (value != null && TargetChannelId == value.ID)
                {
                    return;
                }
                // Only output channels are accepted as targets; a non-output channel throws before
                // the stored ID is touched.
                if (value != null && value.Output == false)
                {
                    throw new ParameterValueInvalidException(Resources.CHANNEL_NOT_TYPE_OUTPUT);
                }
                TargetChannelId = value == null ? 0 : value.ID;

                RecordSetValue(PARAMETER_TARGET_CHANNEL, value);
            }
        }

        /// <summary>
        /// Stored as a bool under the end value status key and read as false when the key is
        /// absent.
        /// </summary>
        public bool UseEndValue
        {
            get
            {
                return
                (bool)
                GetValue(PARAMETER_END_VALUE_STATUS, false);
            }
            set
            {
                // Unchanged values return early, so SetOrAddRecordableValue is only called for a
                // real change.
                if (value == UseEndValue)
                {
                    return;
                }

                SetOrAddRecordableValue(PARAMETER_END_VALUE_STATUS, value);
            }
        }

        /// <summary>
        /// Raw bytes of the end value, or null when none has been stored.
        /// </summary>
        public byte[] EndValue
        {
            get
            {
                if (HasValue(PARAMETER_END_VALUE))
                {
                    return (byte[])GetValue(PARAMETER_END_VALUE);
                }

                return null;
            }
            set
            {
                // When a value is already stored and CompareTo reports it matches the new array,
                // the write is skipped together with its status update and change event.
                if (EndValue != null)
                {
                    if (EndValue.CompareTo(value))
                    {
                        return;
                    }
                }
                // Uses the cached sourceChannel field, not the lazy property, so the source must
                // already be resolved. The length is limited by the source channel's DataSize:
                // with DataSize 4, a 5-byte array throws, while 2 or 4 bytes are accepted.
                if (value == null || sourceChannel == null || (value.Length > sourceChannel.DataSize))
                {
                    throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
                }
                SetOrAddRecordableValue(PARAMETER_END_VALUE, value);
                // Status is recomputed and a ConfiguredRtInit change is raised after every
                // accepted write.
                SetStatus();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion

        #region constructor/destructor
        public RouterElement()
        {
        }

        public RouterElement(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion

        #region methods

        /// <summary>
        /// Resolves both links through the lazy properties once loading is done. Each handler is
        /// removed before it is added, so calling this more than once still leaves one subscription
        /// per channel.
        /// </summary>
        public override void InitAfterLoad()
        {
            base.InitAfterLoad();
            // subscribe to source channel changes
            if (SourceChannel != null)
            {
                SourceChannel.NodeChanged -= OnSourceChannelChanged;
                SourceChannel.NodeChanged += OnSourceChannelChanged;
            }
            // subsribe to target channel changes
            if (TargetChannel != null)
            {
                TargetChannel.NodeChanged -= OnTargetChannelChanged;
                TargetChannel.NodeChanged += OnTargetChannelChanged;
            }
            // Status is rebuilt even when neither channel resolved, which yields the "not
            // assigned" errors.
            SetStatus();
        }

        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get { return AcquisitionNodeGroups.Router; }
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_ROUTER_ELEMENT; }
        }

        public override GroupType GetGroup()
        {
            return GroupType.RouterElement;
        }

        public override bool CanDelete()
        {
            return true;
        }
        /// <summary>
        /// Reads Configuration without a null check. Pasting is refused while acquisition is
        /// running, and only router element groups are accepted.
        /// </summary>
        public override bool CanPaste(GroupType group)
        {
            if (Configuration.IsAcquisitionRunning())
            {
                return false;
            }
            return group == GroupType.RouterElement;
        }

        /// <summary>
        /// When the element sits in a RouterElementArray, the array's parent (the router) is
        /// returned, so pastes and cross references point at the router instead of the intermediate
        /// array.
        /// </summary>
        public override IpeMotionNode GetParentForPaste
        {
            get
            {
                if (parent is RouterElementArray)
                {
                    return parent.Parent as IpeMotionNode;
                }
                return base.GetParentForPaste;
            }
        }

        /// <summary>
        /// Removal is delegated to Router.DeleteRouterElement; if the element is not inside an
        /// array under a Router, the call does nothing.
        /// </summary>
        public override void EditDelete()
        {
            RouterElementArray routerElementArray = parent as RouterElementArray;
            if (routerElementArray == null)
            {
                return;
            }
            var router = routerElementArray.Parent as Router;
            if (router == null)
            {
                return;
            }
            router.DeleteRouterElement(this);
        }

        /// <summary>
        /// Stored channel ID, with 0 when absent meaning no source channel.
        /// </summary>
        public int SourceChannelId
        {
            get
            {
                return (int)GetValue(PARAMETER_SOURCE_CHANNEL, 0);
            }
            set
            {
                if (value == SourceChannelId)
                {
                    return;
                }
                // The new ID is stored first because the lookup below reads it back through the
                // getter.
                SetOrAddValue(PARAMETER_SOURCE_CHANNEL, value);
                if (Configuration != null)
                {
                    // Moves the handler from the old channel to the newly looked-up one. When the
                    // lookup fails, the cache becomes null and the stored name key keeps its
                    // earlier value, but SourceChannelName still reports empty because the cache
                    // is null.
                    if (sourceChannel != null)
                    {
                        // remove previous handler
                        sourceChannel.NodeChanged -= OnSourceChannelChanged;
                    }
                    sourceChannel = Configuration.GetChannelById(SourceChannelId);
                    if (sourceChannel != null)
                    {
                        // anmelden an handler
                        sourceChannel.NodeChanged += OnSourceChannelChanged;
                        SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, sourceChannel.Name);
                    }
                    SetStatus();
                }
                // The change event fires even when there is no configuration and so nothing was
                // resolved.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Same flow as SourceChannelId. This setter does not check Output; only the TargetChannel
        /// and TargetChannelName setters enforce it.
        /// </summary>
        public int TargetChannelId
        {
            get
            {
                return (int)GetValue(PARAMETER_TARGET_CHANNEL, 0);
            }
            set
            {
                if (value == TargetChannelId)
                {
                    return;
                }
                SetOrAddValue(PARAMETER_TARGET_CHANNEL, value);
                if (Configuration != null)
                {
                    if (targetChannel != null)
                    {
                        // remove previous handler
                        targetChannel.NodeChanged -= OnTargetChannelChanged;
                    }
                    targetChannel = Configuration.GetChannelById(TargetChannelId);
                    if (targetChannel != null)
                    {
                        // connect handler
                        targetChannel.NodeChanged += OnTargetChannelChanged;
                        SetOrAddValue(PARAMETER_TARGET_CHANNEL_NAME, targetChannel.Name);
                    }
                    SetStatus();
                }
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// After the base paste, the stored ID and name of any link this element has not resolved
        /// are dropped. If the source node is a RouterElement, its links are then resolved in this
        /// configuration by ID and stored name, and any channel found is subscribed and assigned
        /// through the properties.
        /// </summary>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            base.EditPaste(sourceNode, insertIndex);
            if (sourceChannel == null)
            {
                RemoveValue(PARAMETER_SOURCE_CHANNEL);
                RemoveValue(PARAMETER_SOURCE_CHANNEL_NAME);
            }
            if (targetChannel == null)
            {
                RemoveValue(PARAMETER_TARGET_CHANNEL);
                RemoveValue(PARAMETER_TARGET_CHANNEL_NAME);
            }
            RouterElement routerElement = sourceNode as RouterElement;
            if (routerElement != null)
            {
                string sourceChannelName = (string)routerElement.GetValue(PARAMETER_SOURCE_CHANNEL_NAME, string.Empty);
                string targetChannelName = (string)routerElement.GetValue(PARAMETER_TARGET_CHANNEL_NAME, string.Empty);
                if (sourceChannel != null)
                {
                    // remove previous handler
                    sourceChannel.NodeChanged -= OnSourceChannelChanged;
                }
                // Looks up by the copied ID together with the copied name. If it returns null, the
                // field stays null and the removal above leaves the link unset.
                sourceChannel = Configuration.GetChannelByIdAndName(routerElement.SourceChannelId, sourceChannelName, null);
                if (sourceChannel != null)
                {
                    // anmelden an handler
                    sourceChannel.NodeChanged += OnSourceChannelChanged;
                    // If the ID differs, the setter chain unsubscribes and resubscribes this same
                    // channel inside SourceChannelId; if it matches, it returns early. Either way
                    // exactly one handler stays attached.
                    SourceChannel = sourceChannel;
                }
                if (targetChannel != null)
                {
                    // remove previous handler
                    targetChannel.NodeChanged -= OnTargetChannelChanged;
                }
                targetChannel = Configuration.GetChannelByIdAndName(routerElement.TargetChannelId, targetChannelName, null);
                if (targetChannel != null)
                {
                    // connect handler
                    targetChannel.NodeChanged += OnTargetChannelChanged;
                    TargetChannel = targetChannel;
                }
            }
            SetStatus();
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

        /// <summary>
        /// Clears the status entries and rebuilds them from scratch, so calling it repeatedly does
        /// not pile up messages. An empty name means the cached channel is null, which reports "not
        /// assigned". Otherwise each inactive or not-warning-free channel adds its own error, so an
        /// inactive source with warnings gives two entries. Source messages have their " {0}"
        /// placeholder removed, while target messages are used as they are.
        /// </summary>
        public void SetStatus()
        {
            SetConfigurationStatusInfo(null);
            List<ConfigurationStatusInfo> configurationStatusInfoList = new List<ConfigurationStatusInfo>();
            if (SourceChannelName == string.Empty)
            {
                configurationStatusInfoList.Add(new ConfigurationStatusInfo(
                    StatusType.STATUS_ERROR, Name,
                    Resources.SOURCE_CHANNEL_NOT_ASSIGNED.Replace(" {0}", string.Empty), this));
            }
            else
            {
                if (sourceChannel != null)
                {
                    if (!sourceChannel.Active)
                    {
                        configurationStatusInfoList.Add(new ConfigurationStatusInfo(
                            StatusType.STATUS_ERROR, Name,
                            Resources.SOURCE_CHANNEL_NOT_ACTIVE.Replace(" {0}", string.Empty), this));
                    }
                    if (!sourceChannel.ValidWithoutWarning)
                    {
                        configurationStatusInfoList.Add(new ConfigurationStatusInfo(
                            StatusType.STATUS_ERROR, Name,
                            Resources.SOURCE_CHANNEL_INVALID.Replace(" {0}", string.Empty), this));
                    }
                }
            }
            if (TargetChannelName == string.Empty)
            {
                configurationStatusInfoList.Add(new ConfigurationStatusInfo(
                    StatusType.STATUS_ERROR, Name,
                    Resources.TARGET_CHANNEL_NOT_ASSIGNED, this));
            }
            else
            {
                if (targetChannel != null)
                {
                    if (targetChannel != null && !targetChannel.Active)
                    {
                        configurationStatusInfoList.Add(new ConfigurationStatusInfo(
                            StatusType.STATUS_ERROR, Name,
                            Resources.TARGET_CHANNEL_NOT_ACTIVE, this));
                    }
                    if (targetChannel != null && !targetChannel.ValidWithoutWarning)
                    {
                        configurationStatusInfoList.Add(new ConfigurationStatusInfo(
                            StatusType.STATUS_ERROR, Name,
                            Resources.TARGET_CHANNEL_INVALID, this));
                    }
                }
            }
            // All collected entries are added in one call after the reset at the top.
            AddRangeConfigurationStatusInfo(configurationStatusInfoList);
        }
        #endregion

        #region eventhandling
        /// <summary>
        /// The flags are checked in a fixed order, and only the first matching group is handled.
        /// Deletion or a global/local change breaks the link, activity, status and physical range
        /// changes only refresh status, and a name change also updates the stored target name.
        /// </summary>
        private void OnTargetChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted
                || (e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) ==
                ConfigurationActions.GlobalLocalChanged)
            {
                // The broken link is recorded with the old ID and the OutputChannel marker before
                // the ID is cleared, so ResolveBrokenLink can restore it later.
                IpeMotionNode.AddBrokenLink(this, TargetChannelId, BrokenLinkControl.OutputChannel);
                // Setting 0 through the setter unsubscribes from the old channel and raises
                // ConfiguredRtInit; the field is then forced to null in case a lookup of ID 0
                // returned anything.
                TargetChannelId = 0;
                targetChannel = null;
                SetStatus();
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged)
            {
                SetStatus();
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.StatusChanged) == ConfigurationActions.StatusChanged)
            {
                SetStatus();
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.PhysicalRangeChanged) == ConfigurationActions.PhysicalRangeChanged)
            {
                SetStatus();
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
            {
                // The stored name is only updated when the sender is still the current target, so
                // events from a channel this element no longer uses do not overwrite it.
                if (((Channel)sender) == TargetChannel)
                {
                    SetOrAddValue(PARAMETER_TARGET_CHANNEL_NAME, ((Channel)sender).Name);
                }
                SetStatus();
            }
        }

        /// <summary>
        /// Mirrors OnTargetChannelChanged for the source link, recording broken links with the
        /// InputChannel marker.
        /// </summary>
        private void OnSourceChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted || (e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
            {
                IpeMotionNode.AddBrokenLink(this, SourceChannelId, BrokenLinkControl.InputChannel);
                SourceChannelId = 0;
                sourceChannel = null;
                SetStatus();
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged)
            {
                SetStatus();
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.StatusChanged) == ConfigurationActions.StatusChanged)
            {
                SetStatus();
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.PhysicalRangeChanged) == ConfigurationActions.PhysicalRangeChanged)
            {
                SetStatus();
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
            {
                if (((Channel)sender) == SourceChannel)
                {
                    SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, ((Channel)sender).Name);
                }
                SetStatus();
            }
        }

        /// <summary>
        /// Reconnects a link using the BrokenLinkControl marker that the change handlers passed to
        /// AddBrokenLink: InputChannel restores the source and OutputChannel the target. Nodes that
        /// are not channels are ignored.
        /// </summary>
        protected override void ResolveBrokenLink(IpeMotionNode node, object extraInfo)
        {
            if (!(node is Channel))
            {
                return;
            }
            if ((BrokenLinkControl)extraInfo == BrokenLinkControl.InputChannel)
            {
                // The ID setter already looks the channel up and subscribes; assigning the field
                // afterwards makes the cache hold the node passed in.
                SourceChannelId = node.ID;
                sourceChannel = node as Channel;
                SetStatus();
            }
            else if ((BrokenLinkControl)extraInfo == BrokenLinkControl.OutputChannel)
            {
                TargetChannelId = node.ID;
                targetChannel = node as Channel;
                SetStatus();
            }
        }

        /// <summary>
        /// Empty whenever no channel is cached, even if a name is stored. Otherwise the stored name
        /// wins and the live channel name is only a fallback.
        /// </summary>
        public string SourceChannelName
        {
            get
            {
                if (sourceChannel == null)
                {
                    return string.Empty;
                }
                string name = (string)GetValue(PARAMETER_SOURCE_CHANNEL_NAME, string.Empty);
                if (string.IsNullOrEmpty(name))
                {
                    return sourceChannel.Name;
                }
                return name;
            }
            set
            {
                if (value != SourceChannelName)
                {
                    // Picks the first global channel with exactly this name. An empty string
                    // clears the link, and an unknown non-empty name throws without changing
                    // anything.
                    Channel channel = Configuration.GlobalChannelArray.Cast<Channel>().FirstOrDefault(channel1 => channel1.Name == value);
                    if ((channel == null) && (value != string.Empty))
                    {
                        throw new ParameterValueInvalidException(Resources.EXCEPTION_CHANNEL_NOT_AVAILABLE);
                    }
                    if (channel != null)
                    {
                        SourceChannelId = channel.ID;
                    }
                    else
                    {
                        SourceChannelId = 0;
                        // Clearing also removes the stored name, so nothing remains for paste to
                        // match on.
                        RemoveValue(PARAMETER_SOURCE_CHANNEL_NAME);
                    }
                    sourceChannel = channel;
                    SetStatus();
                }
            }
        }

        public string TargetChannelName
        {
            get
            {
                if (targetChannel == null)
                {
                    return string.Empty;
                }
                string name = (string)GetValue(PARAMETER_TARGET_CHANNEL_NAME, string.Empty);
                if (string.IsNullOrEmpty(name))
                {
                    return targetChannel.Name;
                }
                return name;
            }
            set
            {
                if (value != TargetChannelName)
                {
                    // Unlike the source setter, a target must also be an output, so a matching
                    // name on a non-output channel throws.
                    Channel channel = Configuration.GlobalChannelArray.Cast<Channel>().FirstOrDefault(channel1 => channel1.Name == value && channel1.Output);
                    if ((channel == null) && (value != string.Empty))
                    {
                        throw new ParameterValueInvalidException(Resources.EXCEPTION_CHANNEL_NOT_AVAILABLE);
                    }
                    if (channel != null)
                    {
                        TargetChannelId = channel.ID;
                    }
                    else
                    {
                        TargetChannelId = 0;
                        RemoveValue(PARAMETER_TARGET_CHANNEL_NAME);
                    }
                    targetChannel = channel;
                    SetStatus();
                }
            }
        }
        /// <summary>
        /// Text form of EndValue, produced by the target channel's output conversion. It is empty
        /// when there is no cached target, no end value, or a target that is not an output.
        /// </summary>
        public string EndValueString
        {
            get
            {
                if (targetChannel == null || EndValue == null)
                {
                    return string.Empty;
                }
                if (targetChannel.Output == false)
                {
                    return string.Empty;
                }
                return (targetChannel.GetStringFromOutputValue(EndValue));
            }
            set
            {
                // Null or empty text is ignored and does not clear an existing end value.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                // als erstes prüfen, ob das target channel überhaupt vorhanden ist
                if (targetChannel == null)
                {
                    throw new ParameterValueInvalidException(Resources.CHANNEL_DOES_NOT_EXIST);
                }

                // nun noch prüfen, ob das target channel auch ein output ist
                if (targetChannel.Output == false)
                {
                    throw new ParameterValueInvalidException(Resources.CHANNEL_NOT_TYPE_OUTPUT);
                }
                // Goes through the EndValue setter, so the converted bytes are still
                // length-checked against the source channel's DataSize and can throw there.
                EndValue = targetChannel.GetOutputValueFromString(value);
            }
        }
        #endregion

        #region cross reference

        /// <summary>
        /// For every entry whose channel is this element's source or target, adds a cross reference
        /// pointing at the router (through GetParentForPaste), marked Input or Output. A channel
        /// used as both source and target gets two references.
        /// </summary>
        public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
        {
            foreach (var channelCrossReference in channelCrossReferenceList)
            {
                if ((SourceChannel != null) && (SourceChannel == channelCrossReference.SourceChannel))
                {
                    var crossReference = new CrossReference();
                    crossReference.TargetNode = GetParentForPaste;
                    crossReference.Type = Model.Properties.Resources.ROUTER;
                    crossReference.Task = Model.Properties.Resources.INPUT;
                    channelCrossReference.AddCrossReference(crossReference);
                }
                if ((TargetChannel != null) && (TargetChannel == channelCrossReference.SourceChannel))
                {
                    var crossReference = new CrossReference();
                    crossReference.TargetNode = GetParentForPaste;
                    crossReference.Type = Model.Properties.Resources.ROUTER;
                    crossReference.Task = Model.Properties.Resources.OUTPUT;
                    channelCrossReference.AddCrossReference(crossReference);
                }
            }
            base.BuildChannelCrossReference(channelCrossReferenceList);
        }

        #endregion
        /// <summary>
        /// Returns -1 without a configuration. Otherwise clears the selection in the acquisition
        /// tree and channel grid, marks the owning router and this element selected, and raises
        /// StatusChanged.
        /// </summary>
        public override int SelectNode()
        {
            if (Configuration == null)
            {
                return -1;
            }
            Configuration.UnselectInAcquisitionTree();
            Configuration.UnselectInChannelGrid();
            var routerElementArray = parent as RouterElementArray;
            if (routerElementArray != null)
            {
                Router router = routerElementArray.Parent as Router;
                if (router != null)
                {
                    router.Selected = true;
                }
            }
            Selected = true;
            FireNodeChange(ConfigurationActions.StatusChanged);
            return (int)NodeChangedStatus.NODE_CHANGED_STATUS_NODE_CHANGED;
        }
        #endregion

        #region protected
        /// <summary>
        /// Shared by all router elements and built on the first read of KnownProperties, then
        /// returned as the same instance afterwards.
        /// </summary>
        private static Dictionary<string, string> commands;

        private static bool commandListInited = false;

        /// <summary>
        /// Maps each parameter key to its property name; keys mapped to an empty string have no
        /// property name.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add(ATTRIBUTE_STATUS, "Status");
                    commands.Add(ATTRIBUTE_STATUS_TEXT, string.Empty);
                    commands.Add(PARAMETER_ACTIVE, "Active");
                    commands.Add(PARAMETER_SOURCE_CHANNEL, "SourceChannel");
                    commands.Add(PARAMETER_TARGET_CHANNEL, "TargetChannel");
                    commands.Add(PARAMETER_SOURCE_CHANNEL_NAME, string.Empty);
                    commands.Add(PARAMETER_TARGET_CHANNEL_NAME, string.Empty);
                    commands.Add(PARAMETER_END_VALUE_STATUS, "UseEndValue");
                    commands.Add(PARAMETER_END_VALUE, "EndValue");

                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// Builds the VBScript access path as the parent's path plus ".RouterElements.Item(idx)",
        /// for example "...RouterElements.Item(2)" for the third child. The parent is the
        /// RouterElementArray, which returns its own parent's path unchanged, so the array adds no
        /// segment of its own. Other script languages, a missing parent or an empty parent path
        /// give an empty string.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            //rootTask.Tasks.Item(0).RouterElements.Item(0)

            string parentHierarchie = string.Empty;
            IParamObject parent = Parent;
            if (parent != null)
            {
                int idx = parent.GetChildIndex(this); //hier ist parameter.parent = RouterElementArray
                ScriptLanguage language = ScriptRecorder.Language;
                if (language == ScriptLanguage.VBScript)
                {
                    parentHierarchie = parent.HierarchieToScriptCode();
                    if (parentHierarchie.Length > 0)
                    {
                        parentHierarchie += ".RouterElements.Item(" + idx + ")";
                    }
                }
            }
            return parentHierarchie;
        }

        /// <summary>
        /// Returns an empty string for every command, so no VBScript is generated for this
        /// element's commands.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string ret = string.Empty;

            return ret;
        }
        #endregion
    }
}
