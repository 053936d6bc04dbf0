/*
 * Models one PID controller node in an acquisition configuration. It links an input channel and a
 * reference channel by ID, keeps the output limits and the start values of Kp, Ti and Td, and
 * reports warnings about its linked channels. Links are stored as uint IDs and names in the node's
 * parameter values, while the inputChannel and referenceChannel fields cache the resolved Channel
 * objects and hold their NodeChanged subscriptions. The ID setters are the central path: they
 * store the ID, re-resolve the cache, move the subscription and store the name, and the other
 * setters, the paste path and the broken-link path all lead into them. When a linked channel is
 * deleted or switches between global and local, its handler records a broken link and clears the
 * ID, and ResolveBrokenLink later restores it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Represents configuration of a pid controller.<para>
    /// Is used to control a output channel by use of input and referrence channel</para>
    /// </summary>
    public class PidController : ControlNode
    {
        /// <summary>
        /// Parameter keys under which the linked input channel ("source") is stored, as a uint ID
        /// and a name. The name copy lets a paste find the channel again by ID and name.
        /// </summary>
        public const string PARAMETER_SOURCE_CHANNEL = "sourceChannel";
        public const string PARAMETER_SOURCE_CHANNEL_NAME = "sourceChannelName";
        /// <summary>
        /// Keys for the reference channel, which is stored under "target" names. ReferenceChannelId
        /// and ReferenceChannelName read and write these keys.
        /// </summary>
        public const string PARAMETER_TARGET_CHANNEL = "targetChannel";
        public const string PARAMETER_TARGET_CHANNEL_NAME = "targetChannelName";
        /// <summary>
        /// Keys for the output limits and their enable flags. Min and max each have their own
        /// status flag, but UseOutputChannelLimits always writes both flags together and reads them
        /// with a logical AND.
        /// </summary>
        public const string PARAMETER_OUT_MIN_VALUE = "outMinValue";
        public const string PARAMETER_OUT_MIN_STATUS = "outMinStatus";
        public const string PARAMETER_OUT_MAX_VALUE = "outMaxValue";
        public const string PARAMETER_OUT_MAX_STATUS = "outMaxStatus";

        /// <summary>
        /// Cached channel objects resolved from the stored IDs. A non-null cache is the channel
        /// whose NodeChanged event this node is subscribed to. Each code path that replaces a cache
        /// first detaches the handler from the old object.
        /// </summary>
        private Channel inputChannel;
        private Channel referenceChannel;

        #region Properties

        /// <summary>
        /// The values of the output and not recordable channels transferred as a channel array.<para>
        /// Not to be confused with <see cref="ControlNode.ChildrenHierarchi"/>, which returns the node hierarchy (tree items).</para>
        /// </summary>
        public IList InternalChannelArray
        {
            // Builds a new list on every call. Formula channels are left out, so the count matches
            // SetupTreeChildNodeCount. List<Channel> implements the non-generic IList, so the
            // final cast always succeeds.
            get
            {
                IList<Channel> channels = new List<Channel>();
                foreach (AcquisitionNode channel in childList)
                {
                    if (channel is Channel && !(channel is ChannelFormula))
                        channels.Add(channel as Channel);
                }
                return channels as IList;
            }
        }

        /// <summary>
        /// Input channel
        /// </summary>
        public Channel InputChannel
        {
            // Resolves the cache lazily from the stored ID on first access. The getter does not
            // subscribe to NodeChanged; InitAfterLoad and the ID setter do that.
            get
            {
                if (inputChannel == null && Configuration != null)
                    inputChannel = Configuration.GetChannelById(InputChannelId);
                return inputChannel;
            }
            // Does nothing while the node has no Configuration, and does nothing when the value
            // already matches the stored ID, where null counts as ID 0. Only numeric channels are
            // accepted. Storing the ID goes through InputChannelId, which re-resolves the cache,
            // moves the subscription and stores the name before the change is recorded.
            set
            {
                if (Configuration == null)
                    return;
                if (value == null && InputChannelId == 0)
                    return;

                if (value != null && InputChannelId == value.ID)
                    return;
                if (value != null && !value.IsNumber())
                    throw new ParameterValueInvalidException(Resources.CHANNEL_NOT_TYPE_NUMBER);
                // Null clears the link by storing ID 0.
                InputChannelId = value == null ? 0 : value.ID;
                RecordSetValue(PARAMETER_SOURCE_CHANNEL, value);
            }
        }

        /// <summary>
        /// Referrence channel
        /// </summary>
        public Channel ReferenceChannel
        {
            get
            {
                if (referenceChannel == null && Configuration != null)
                    referenceChannel = Configuration.GetChannelById(ReferenceChannelId);
                return referenceChannel;
            }
            // Works like the InputChannel setter, but checks and stores ReferenceChannelId and
            // records the change under the target-channel key.
            set
            {
                if (Configuration == null)
                    return;
                if (value == null && ReferenceChannelId == 0)
                    return;
                if (value != null && ReferenceChannelId == value.ID)
                    return;
                if (value != null && !value.IsNumber())
                    throw new ParameterValueInvalidException(Resources.CHANNEL_NOT_TYPE_NUMBER);
                ReferenceChannelId = value == null ? 0 : value.ID;
                RecordSetValue(PARAMETER_TARGET_CHANNEL, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum output value of the pid controller.<para>
        /// If the maximum output value is reached the control channel will automatically
        /// stop rising and hold at this value.</para>
        /// </summary>
        public double OutputChannelMax
        {
            // Defaults to 1000 when nothing is stored. The default range is therefore -1000 to
            // 1000.
            get { return (double)GetValue(PARAMETER_OUT_MAX_VALUE, 1000d); }
            set
            {
                // Setting the current value again is a no-op and fires no change.
                if (OutputChannelMax == value)
                    return;

                // The maximum must stay strictly above the current minimum, so the order of
                // assignments matters. To move the range from -1000..1000 to 2000..3000, set the
                // maximum to 3000 first (3000 > -1000) and then the minimum to 2000 (2000 < 3000).
                // Setting the minimum first would throw, because 2000 >= 1000.
                if (value <= OutputChannelMin)
                    throw new ParameterValueInvalidException(Resources.PID_CONTROLLER_CHANNEL_MAX_BIGGER_THAN_MIN);

                SetOrAddRecordableValue(PARAMETER_OUT_MAX_VALUE, value);

                // ConfiguredRtInit tells listeners that this configuration change needs a runtime
                // initialisation.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the minimum output value of the pid controller.<para>
        /// If the minimum output value is reached the control channel will automatically
        /// stop falling and hold at this value.</para>
        /// </summary>
        public double OutputChannelMin
        {
            // Defaults to -1000 when nothing is stored. The minimum must stay strictly below the
            // current maximum; see OutputChannelMax for the order of assignments this requires.
            get { return (double)GetValue(PARAMETER_OUT_MIN_VALUE, -1000d); }
            set
            {
                if (OutputChannelMin == value)
                    return;
                if (value >= OutputChannelMax)
                    throw new ParameterValueInvalidException(Resources.PID_CONTROLLER_CHANNEL_MIN_SMALLER_THAN_MAX);
                SetOrAddRecordableValue(PARAMETER_OUT_MIN_VALUE, value);

                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Enables/Disables the limitation of the ouput channel.
        /// </summary>
        public bool UseOutputChannelLimits
        {
            // Reports true only when both the min and the max status flags are set. A stored pair
            // with just one flag set reads as false.
            get { return (bool)GetValue(PARAMETER_OUT_MIN_STATUS, false) && (bool)GetValue(PARAMETER_OUT_MAX_STATUS, false); }
            set
            {
                // Both flags are always written together, so after any assignment through this
                // property they agree.
                if (UseOutputChannelLimits == value)
                    return;

                SetOrAddRecordableValue(PARAMETER_OUT_MIN_STATUS, value);
                SetOrAddRecordableValue(PARAMETER_OUT_MAX_STATUS, value);

                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets of set the start value of the P parameter.
        /// </summary>
        public double StartValueKp
        {
            // Start values live in the child ChannelVariableKp as raw bytes and are decoded as a
            // double from offset 0. Only the first matching child is read. With no such child the
            // getter throws ApplicationException.
            get
            {
                foreach (AcquisitionNode childChannel in childList)
                {
                    if (childChannel is ChannelVariableKp)
                    {
                        return BitConverter.ToDouble((childChannel as ChannelVariableKp).StartValue, 0);
                    }
                }
                throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
            }
            set
            {
                // The comparison calls the getter, so the setter also throws when no Kp child
                // exists. It writes the 8-byte encoding of the value into every Kp child, not only
                // the first.
                if (value == StartValueKp)
                    return;
                foreach (AcquisitionNode childChannel in childList)
                {
                    if (childChannel is ChannelVariableKp)
                    {
                        (childChannel as ChannelVariableKp).StartValue = BitConverter.GetBytes(value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets of set the start value of the I parameter.
        /// Value must be bigger or equal 0.
        /// </summary>
        public double StartValueTi
        {
            // Decodes the Ti start value from the first ChannelVariableTi child. It throws
            // ApplicationException when there is none.
            get
            {
                foreach (AcquisitionNode childChannel in childList)
                {
                    if (childChannel is ChannelVariableTi)
                    {
                        return BitConverter.ToDouble((childChannel as ChannelVariableTi).StartValue, 0);
                    }
                }
                throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
            }
            set
            {
                // Negative values are rejected. A NaN also fails both comparisons and ends up in
                // the exception branch.
                if (value == StartValueTi)
                    return;

                if (value >= 0)
                {
                    foreach (AcquisitionNode childChannel in childList)
                    {
                        if (childChannel is ChannelVariableTi)
                        {
                            (childChannel as ChannelVariableTi).StartValue = BitConverter.GetBytes(value);
                        }
                    }
                }
                else
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_BIGGER_OR_EQUAL_TO_ZERO);
                }
            }
        }

        /// <summary>
        /// Gets of set the start value of the D parameter.
        /// Value must be bigger or equal 0.
        /// </summary>
        public double StartValueTd
        {
            // Decodes the Td start value from the first ChannelVariableTd child. It throws
            // ApplicationException when there is none.
            get
            {
                foreach (AcquisitionNode childChannel in childList)
                {
                    if (childChannel is ChannelVariableTd)
                    {
                        return BitConverter.ToDouble((childChannel as ChannelVariableTd).StartValue, 0);
                    }
                }
                throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
            }
            set
            {
                // Works like the Ti setter: it compares against the getter, which throws when no
                // Td child exists, rejects values below 0 and writes into every Td child.
                if (value == StartValueTd)
                    return;
                if (value >= 0)
                {
                    foreach (AcquisitionNode childChannel in childList)
                    {
                        if (childChannel is ChannelVariableTd)
                        {
                            (childChannel as ChannelVariableTd).StartValue = BitConverter.GetBytes(value);
                        }
                    }
                }
                else
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_BIGGER_OR_EQUAL_TO_ZERO);
                }
            }
        }

        /// <summary>
        /// The differential part of the controller
        /// </summary>
        public Channel TdChannel
        {
            // Returns the first ChannelVariableTd child and throws when there is none. TiChannel
            // and KpChannel below do the same for their own child types.
            get
            {
                foreach (AcquisitionNode childChannel in childList)
                {
                    if (childChannel is ChannelVariableTd)
                    {
                        return childChannel as Channel;
                    }
                }
                throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
            }
        }

        /// <summary>
        /// The integrator part of the controller
        /// </summary>
        public Channel TiChannel
        {
            get
            {
                foreach (AcquisitionNode childChannel in childList)
                {
                    if (childChannel is ChannelVariableTi)
                    {
                        return childChannel as Channel;
                    }
                }
                throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
            }
        }

        /// <summary>
        /// The proportional part of the controller
        /// </summary>
        public Channel KpChannel
        {
            get
            {
                foreach (AcquisitionNode childChannel in childList)
                {
                    if (childChannel is ChannelVariableKp)
                    {
                        return childChannel as Channel;
                    }
                }
                throw new ApplicationException(Resources.CHANNEL_DOES_NOT_EXIST);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Parameterless constructor for creating the node before it is attached to a
        /// configuration.
        /// </summary>
        public PidController()
            : base()
        { }

        /// <summary>
        /// Passes the IDServer to the base node, which uses it for ID handling.
        /// </summary>
        public PidController(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// After loading, the stored IDs have not been resolved yet. Reading the properties
        /// resolves the caches from Configuration, and only then can the change handlers be
        /// attached. The status list is rebuilt at the end, once the links are known.
        /// </summary>
        public override void InitAfterLoad()
        {
            base.InitAfterLoad();

            if (ReferenceChannel != null)
                ReferenceChannel.NodeChanged += new AcquisitionNodeChangedEventHandler(OnReferenceChannelChanged);
            if (InputChannel != null)
                InputChannel.NodeChanged += new AcquisitionNodeChangedEventHandler(OnInputChannelChanged);

            SetStatusMessages(null);
        }
        /// <summary>
        /// Undoes the subscriptions made in InitAfterLoad. A handler created with new removes the
        /// earlier one, because delegates compare equal when target and method match.
        /// </summary>
        public override void ResetEvents()
        {
            base.ResetEvents();
            if (ReferenceChannel != null)
                ReferenceChannel.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnReferenceChannelChanged);
            if (InputChannel != null)
                InputChannel.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnInputChannelChanged);
        }
        /// <summary>
        /// After the base paste, the caches are usually still empty, so the copied link parameters
        /// are dropped first. The links are then rebuilt from the source node's ID and stored name.
        /// </summary>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            base.EditPaste(sourceNode, insertIndex);
            if (inputChannel == null)
            {
                RemoveValue(PARAMETER_SOURCE_CHANNEL);
                RemoveValue(PARAMETER_SOURCE_CHANNEL_NAME);
            }
            if (referenceChannel == null)
            {
                RemoveValue(PARAMETER_TARGET_CHANNEL);
                RemoveValue(PARAMETER_TARGET_CHANNEL_NAME);
            }
            PidController source = sourceNode as PidController;
            if (source != null)
            {
                // The source's stored names are passed to GetChannelByIdAndName together with its
                // IDs.
                string sourceInputName = (string)source.GetValue(PARAMETER_SOURCE_CHANNEL_NAME, string.Empty);
                string sourceReferenceName = (string)source.GetValue(PARAMETER_TARGET_CHANNEL_NAME, string.Empty);
                if (inputChannel != null)
                    inputChannel.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnInputChannelChanged);
                // The handler is moved to the newly found channel before the property is assigned.
                // The setter stores the ID and name only when the ID differs from the current one.
                inputChannel = Configuration.GetChannelByIdAndName(source.InputChannelId, sourceInputName, null);
                if (inputChannel != null)
                {
                    inputChannel.NodeChanged += new AcquisitionNodeChangedEventHandler(OnInputChannelChanged);
                    InputChannel = inputChannel;
                }
                if (referenceChannel != null)
                    referenceChannel.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnReferenceChannelChanged);
                referenceChannel = Configuration.GetChannelByIdAndName(source.ReferenceChannelId, sourceReferenceName, null);
                if (referenceChannel != null)
                {
                    referenceChannel.NodeChanged += new AcquisitionNodeChangedEventHandler(OnReferenceChannelChanged);
                    ReferenceChannel = referenceChannel;
                }
            }
            // The status is rebuilt and a runtime-init change is fired even when the source was
            // not a PidController.
            SetStatusMessages(null);
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }
        public override GroupType GetGroup()
        {
            return GroupType.PidController;
        }

        /// <summary>
        /// Deletion is handed to the parent PidControllerConfiguration. Under any other parent this
        /// call does nothing, although CanDelete always returns true.
        /// </summary>
        public override void EditDelete()
        {
            PidControllerConfiguration controlNodeConfiguration = parent as PidControllerConfiguration;
            if (controlNodeConfiguration == null)
                return;
            controlNodeConfiguration.DeletePidController(this);
        }
        /// <summary>
        /// Search extra info related to DoBrokenLinkControl input
        /// </summary>
        protected override void ResolveBrokenLink(IpeMotionNode node, object extraInfo)
        {
            // extraInfo is unboxed as a BrokenLinkControl, matching the values the change handlers
            // pass to AddBrokenLink. Nodes that are not channels are ignored after the base call.
            base.ResolveBrokenLink(node, extraInfo);
            if (!(node is Channel))
                return;
            if ((BrokenLinkControl)extraInfo == BrokenLinkControl.InputChannel)
            {
                // The ID goes through the property setter, which re-resolves and subscribes when a
                // Configuration exists. The cache is then set directly to the node that was passed
                // in.
                InputChannelId = node.ID;
                inputChannel = node as Channel;
                SetStatusMessages(null);
                return;
            }
            if ((BrokenLinkControl)extraInfo == BrokenLinkControl.ReferenceChannel)
            {
                ReferenceChannelId = node.ID;
                referenceChannel = node as Channel;
                SetStatusMessages(null);
                return;
            }
        }
        /// <summary>
        /// Rebuilds the full status list. Output-channel warnings come first, then the input and
        /// reference warnings from UpdateStatusMessages. For the output channel the checks are
        /// exclusive: an inactive channel gets only the inactive warning, even if it is also
        /// invalid. The invalidObject argument is only passed on to UpdateStatusMessages.
        /// </summary>
        public override void SetStatusMessages(object invalidObject)
        {
            // Remove all status messages.
            SetConfigurationStatusInfo(null);
            List<ConfigurationStatusInfo> configurationStatusInfos = new List<ConfigurationStatusInfo>();

            // An empty OutputChannelName means no control channel is set. A name without a
            // resolved outputChannel adds no warning here.
            if (OutputChannelName == string.Empty)
            {
                configurationStatusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.PID_CONTROLLER_NO_CONTROL_CHANNEL, this));
            }
            else if (outputChannel != null)
            {
                if (!outputChannel.Active)
                {
                    configurationStatusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.PID_CONTROLLER_CONTROL_CHANNEL_NOT_ACTIVE, this));
                }
                else if (!outputChannel.ValidWithoutWarning)
                {
                    configurationStatusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.PID_CONTROLLER_CONTROL_CHANNEL_INVALID, this));
                }
            }
            configurationStatusInfos.AddRange(UpdateStatusMessages(invalidObject));
            // Add list to collection at once to prevent unnecessary events being fired.
            AddRangeConfigurationStatusInfo(configurationStatusInfos);
        }
        /// <summary>
        /// Adds the input and reference warnings to the base list. Unlike the output checks,
        /// inactive and invalid are tested separately, so one channel can produce both warnings.
        /// </summary>
        protected override List<ConfigurationStatusInfo> UpdateStatusMessages(object invalidObject)
        {
            List<ConfigurationStatusInfo> configurationStatusInfos = base.UpdateStatusMessages(invalidObject);
            // InputChannelName is empty whenever the cache is null, so an unresolved link also
            // gets the "no input channel" warning. The else branch therefore only runs with a
            // resolved channel.
            if (InputChannelName == string.Empty)
            {
                configurationStatusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.NO_INPUT_CHANNEL, this));
            }
            else if (inputChannel != null)
            {
                if (!inputChannel.Active)
                {
                    configurationStatusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.INPUT_CHANNEL_INACTIVE, this));
                }
                if (!inputChannel.ValidWithoutWarning)
                {
                    configurationStatusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.INPUT_CHANNEL_INVALID, this));
                }
            }
            // Same checks for the reference channel, based on ReferenceChannelName and its cache.
            if (ReferenceChannelName == string.Empty)
            {
                configurationStatusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.NO_REFERENCE_CHANNEL, this));
            }
            else if (referenceChannel != null)
            {
                if (!referenceChannel.Active)
                {
                    configurationStatusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.REFERENCE_CHANNEL_INACTIVE, this));
                }
                if (!referenceChannel.ValidWithoutWarning)
                {
                    configurationStatusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.REFERENCE_CHANNEL_INVALID, this));
                }
            }
            return configurationStatusInfos;
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_PID_CONTROLLER; }
        }

        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get { return AcquisitionNodeGroups.PidController; }
        }

        /// <summary>
        /// The node appears in the setup tree only when variable configuration is enabled.
        /// Otherwise it returns -1.
        /// </summary>
        public override int ShownInSetupTree()
        {
            if (!Settings.VariableConfiguration)
                return -1;
            return 31;
        }

        /// <summary>
        /// Counts the same children that InternalChannelArray returns, which are channels other
        /// than formula channels.
        /// </summary>
        public override int SetupTreeChildNodeCount()
        {
            IList<Channel> channels = new List<Channel>();
            foreach (object child in childList)
            {
                if (child is Channel && !(child is ChannelFormula))
                    channels.Add(child as Channel);
            }
            return channels.Count;
        }

        /// <summary>
        /// Deletion is always allowed here; EditDelete still needs a PidControllerConfiguration
        /// parent to act.
        /// </summary>
        public override bool CanDelete()
        {
            return true;
        }

        #endregion

        #region Events
        /// <summary>
        /// Only the first matching flag is handled, in the order shown, and an event with none of
        /// these flags is ignored.
        /// </summary>
        private void OnInputChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            // On delete or global/local change, the old ID is recorded as a broken link before it
            // is cleared. Clearing it through the setter also detaches this handler, because the
            // cache still holds the old channel at that moment. The cache is then nulled so later
            // reads give an empty name.
            if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted ||
                (e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
            {
                AddBrokenLink(this, InputChannelId, BrokenLinkControl.InputChannel);
                InputChannelId = 0;
                inputChannel = null;
                SetStatusMessages(null);
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged)
            {
                SetStatusMessages(null);
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.StatusChanged) == ConfigurationActions.StatusChanged)
            {
                SetStatusMessages(null);
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.PhysicalRangeChanged) == ConfigurationActions.PhysicalRangeChanged)
            {
                SetStatusMessages(null);
                return;
            }
            // A rename updates the stored name only when the sender is the currently linked input
            // channel. The status is refreshed in either case.
            if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
            {
                if (sender as Channel == InputChannel)
                {
                    SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, (sender as Channel).Name);
                }
                SetStatusMessages(null);
                return;
            }
        }
        /// <summary>
        /// Mirrors OnInputChannelChanged for the reference link, using ReferenceChannelId,
        /// BrokenLinkControl.ReferenceChannel and the target-name key.
        /// </summary>
        private void OnReferenceChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted ||
                (e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
            {
                AddBrokenLink(this, ReferenceChannelId, BrokenLinkControl.ReferenceChannel);
                ReferenceChannelId = 0;
                referenceChannel = null;
                SetStatusMessages(null);
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged)
            {
                SetStatusMessages(null);
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.StatusChanged) == ConfigurationActions.StatusChanged)
            {
                SetStatusMessages(null);
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.PhysicalRangeChanged) == ConfigurationActions.PhysicalRangeChanged)
            {
                SetStatusMessages(null);
                return;
            }
            if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
            {
                if (sender as Channel == ReferenceChannel)
                {
                    SetOrAddValue(PARAMETER_TARGET_CHANNEL_NAME, (sender as Channel).Name);
                }
                SetStatusMessages(null);
                return;
            }
        }
        #endregion

        #region Getters and Setters
        /// <summary>
        /// Gets or sets the ID if the input channel
        /// </summary>
        public int InputChannelId
        {
            // The ID is stored as a boxed uint and read back as int, with 0 when nothing is
            // stored. The stored object must be a uint for the unboxing to succeed, which is why
            // the setter casts before storing.
            get { return (int)(uint)GetValue(PARAMETER_SOURCE_CHANNEL, (uint)0); }
            set
            {
                // Unchanged IDs return early: no re-resolve, no status refresh and no change
                // event.
                if (value == InputChannelId)
                    return;

                // Without a Configuration, only the ID is stored and the change is fired. The
                // cache and the subscription stay as they are.
                SetOrAddValue(PARAMETER_SOURCE_CHANNEL, (uint)value);
                if (Configuration != null)
                {
                    // The old handler is detached before the cache is replaced, so at most one
                    // linked channel notifies this node.
                    if (inputChannel != null)
                        inputChannel.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnInputChannelChanged);
                    inputChannel = Configuration.GetChannelById(InputChannelId);
                    if (inputChannel != null)
                    {
                        inputChannel.NodeChanged += new AcquisitionNodeChangedEventHandler(OnInputChannelChanged);
                        // The name is copied so that later pastes can match on ID and name.
                        SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, inputChannel.Name);
                    }
                    SetStatusMessages(null);
                }
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the ID of the referenc channel
        /// </summary>
        public int ReferenceChannelId
        {
            // Same storage and setter sequence as InputChannelId, but for the reference channel
            // and the target-channel keys.
            get { return (int)(uint)GetValue(PARAMETER_TARGET_CHANNEL, (uint)0); }
            set
            {
                if (value == ReferenceChannelId)
                    return;

                SetOrAddValue(PARAMETER_TARGET_CHANNEL, (uint)value);
                if (Configuration != null)
                {
                    if (referenceChannel != null)
                        referenceChannel.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnReferenceChannelChanged);
                    referenceChannel = Configuration.GetChannelById(ReferenceChannelId);
                    if (referenceChannel != null)
                    {
                        referenceChannel.NodeChanged += new AcquisitionNodeChangedEventHandler(OnReferenceChannelChanged);
                        SetOrAddValue(PARAMETER_TARGET_CHANNEL_NAME, referenceChannel.Name);
                    }
                    SetStatusMessages(null);
                }
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets of set the start value of the P parameter.
        /// </summary>
        public string StartValueKpString
        {
            // Formats the Kp start value with the current culture. The setter below parses with
            // the same culture, so "1,5" reads as 1.5 under a culture that uses a decimal comma.
            get { return StartValueKp.ToString(); }
            set
            {
                if (value == StartValueKpString)
                    return;
                double tmp;
                try
                {
                    tmp = Convert.ToDouble(value);
                }
                catch
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                StartValueKp = tmp;
            }
        }

        /// <summary>
        /// Gets of set the start value of the I parameter.
        /// Value must be bigger or equal 0.
        /// </summary>
        public string StartValueTiString
        {
            // Text form of StartValueTi. It parses like StartValueKpString, then the numeric
            // setter rejects negative results.
            get { return StartValueTi.ToString(); }
            set
            {
                if (value == StartValueTiString)
                    return;
                double tmp;
                try
                {
                    tmp = Convert.ToDouble(value);
                }
                catch
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                StartValueTi = tmp;
            }
        }

        /// <summary>
        /// Gets of set the start value of the D parameter.
        /// Value must be bigger or equal 0.
        /// </summary>
        public string StartValueTdString
        {
            // Text form of StartValueTd, with the same parsing and the same check for values below
            // 0.
            get { return StartValueTd.ToString(); }
            set
            {
                if (value == StartValueTdString)
                    return;
                double tmp;
                try
                {
                    tmp = Convert.ToDouble(value);
                }
                catch
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
                StartValueTd = tmp;
            }
        }

        /// <summary>
        /// The name map is static, built on first access and then shared by every PidController
        /// instance.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited;
        /// <summary>
        /// Maps script property names to the names of .NET properties. Only the name, the active
        /// state, the description and the output channel are listed; the PID-specific properties
        /// are not.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();

                    commands.Add("name", "Name");
                    commands.Add(PARAMETER_ACTIVE, "Active");
                    commands.Add("comment", "Description");

                    commands.Add(PARAMETER_OUTPUT_CHANNEL, "OutputChannel");
                    commandListInited = true;
                }

                return commands;
            }
        }

        /// <summary>
        /// Builds the script path of this node only for VBScript. For example, if the parent's path
        /// is "X" and this node is child 2, the result is "X.PidControllers.Item(2)". There is no
        /// parent, another language, or an empty parent path all yield an empty string. The parent
        /// must implement IMacroRecording for the cast to succeed.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string hier = string.Empty;
            // get recorder from hierarchie
            IParamObject parentPm = Parent;

            if (parentPm != null)
            {
                int index = parentPm.GetChildIndex(this);

                switch (CALVETIX.Shared.ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        {
                            hier = ((IMacroRecording)parentPm).HierarchieToScriptCode();
                            if (hier.Length > 0)
                                hier += ".PidControllers.Item(" + index + ")";
                        }
                        break;
                }
            }
            return hier;
        }

        /// <summary>
        /// Produces no script text for any command on this node.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns -1 when the node is not in a configuration. Otherwise it clears every selection
        /// in the acquisition tree, selects this node, fires StatusChanged and returns 2.
        /// </summary>
        public override int SelectNode()
        {
            if (Configuration == null)
                return -1;
            Configuration.UnselectInAcquisitionTree();
            Selected = true;
            FireNodeChange(ConfigurationActions.StatusChanged);
            return 2;
        }

        /// <summary>
        /// The name of the input channel, if the function channel is defined via input and reference channel.
        /// The changing of the defining channels is only possible if the function ADC is in configuration mode.
        /// </summary>
        /// <returns></returns>
        public string InputChannelName
        {
            // Returns empty while the cache is null, even if a name is stored. With a resolved
            // channel, the stored name wins and the live name is only a fallback.
            get
            {
                if (inputChannel == null)
                    return string.Empty;
                string inputChannelName = (string)GetValue(PARAMETER_SOURCE_CHANNEL_NAME, string.Empty);
                if (string.IsNullOrEmpty(inputChannelName))
                    inputChannelName = inputChannel.Name;
                return inputChannelName;
            }
            set
            {
                // Requires a Configuration. The first numeric channel in GlobalChannelArray whose
                // name matches exactly is linked. The empty string clears the link, and any other
                // unmatched name throws.
                if (value != InputChannelName)
                {
                    Channel inputChannel = null;
                    // search and overwrite channel
                    foreach (Channel node in Configuration.GlobalChannelArray)
                    {
                        if (node.Name == value && node.IsNumber())
                        {
                            inputChannel = node;
                            break;
                        }
                    }
                    if (inputChannel == null && value != string.Empty)
                        throw new ParameterValueInvalidException(Resources.EXCEPTION_CHANNEL_NOT_AVAILABLE);
                    // The cache is set before the ID, so the ID setter cannot reach the old channel;
                    // its handler is detached here first.
                    if (this.inputChannel != null && this.inputChannel != inputChannel)
                        this.inputChannel.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnInputChannelChanged);
                    this.inputChannel = inputChannel;
                    if (inputChannel != null)
                    {
                        // If the found channel already has the current ID, the ID setter returns
                        // early, so no subscription or name update happens in that case.
                        InputChannelId = inputChannel.ID;
                    }
                    else
                    {
                        // Clearing also removes the stored name, so the getter returns empty
                        // afterwards.
                        InputChannelId = 0;
                        RemoveValue(PARAMETER_SOURCE_CHANNEL_NAME);
                    }
                    SetStatusMessages(null);
                }
            }
        }
        /// <summary>
        /// Same lookup and storage rules as InputChannelName, for the reference link and the
        /// target-name key.
        /// </summary>
        public string ReferenceChannelName
        {
            get
            {
                if (referenceChannel == null)
                    return string.Empty;
                string referenceName = (string)GetValue(PARAMETER_TARGET_CHANNEL_NAME, string.Empty);
                if (string.IsNullOrEmpty(referenceName))
                    referenceName = referenceChannel.Name;
                return referenceName;
            }
            set
            {
                if (value != ReferenceChannelName)
                {
                    Channel referenceChannel = null;
                    // search and overwrite channel
                    foreach (Channel node in Configuration.GlobalChannelArray)
                    {
                        if (node.Name == value && node.IsNumber())
                        {
                            referenceChannel = node;
                            break;
                        }
                    }
                    if (referenceChannel == null && value != string.Empty)
                        throw new ParameterValueInvalidException(Resources.EXCEPTION_CHANNEL_NOT_AVAILABLE);
                    // The cache is set before the ID, so the ID setter cannot reach the old channel;
                    // its handler is detached here first.
                    if (this.referenceChannel != null && this.referenceChannel != referenceChannel)
                        this.referenceChannel.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnReferenceChannelChanged);
                    this.referenceChannel = referenceChannel;
                    if (referenceChannel != null)
                    {
                        ReferenceChannelId = referenceChannel.ID;
                    }
                    else
                    {
                        ReferenceChannelId = 0;
                        RemoveValue(PARAMETER_TARGET_CHANNEL_NAME);
                    }
                    SetStatusMessages(null);
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets the linked name-ParameterNames of referenced nodes (if it has such):<para>
        /// SourceChannel, TargetChannel for the <see cref="PidController"/>
        /// </para>
        /// </summary>
        public override void SetLinkedChannelNames()
        {
            // Refreshes the stored names from the cached channels, so the names match the current
            // channel names. An unresolved link keeps whatever name is stored.
            base.SetLinkedChannelNames();
            if (inputChannel != null)
            {
                SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, inputChannel.Name);
            }

            if (referenceChannel != null)
            {
                SetOrAddValue(PARAMETER_TARGET_CHANNEL_NAME, referenceChannel.Name);
            }
        }

        /// <summary>
        /// Checks every entry against the output, input and reference links and against the start,
        /// hold and stop triggers. Checks are independent, so one entry can receive several cross
        /// references from this node, one per role the channel plays.
        /// </summary>
        public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
        {
            foreach (ChannelCrossReference channelCrossReference in channelCrossReferenceList)
            {
                if (OutputChannel == channelCrossReference.SourceChannel)
                {
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Resources.PID_CONTROLLER;
                    crossReference.Task = Resources.CONTROL_VALUE;

                    channelCrossReference.AddCrossReference(crossReference);
                }
                if (InputChannel == channelCrossReference.SourceChannel)
                {
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Resources.PID_CONTROLLER;
                    crossReference.Task = Resources.ACTUAL_VALUE;

                    channelCrossReference.AddCrossReference(crossReference);
                }
                if (ReferenceChannel == channelCrossReference.SourceChannel)
                {
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Resources.PID_CONTROLLER;
                    crossReference.Task = Resources.REFERENCE_VALUE;

                    channelCrossReference.AddCrossReference(crossReference);
                }
                // A trigger counts only while it is enabled and its formula includes the channel.
                // The formula is attached as additional information.
                if (this.UseTriggerStart && this.TriggerStart.IsChannelIncluded(channelCrossReference.SourceChannel))
                {
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Resources.FUNCTION_GENERATOR;
                    crossReference.Task = Resources.STARTTRIGGER;
                    crossReference.AdditionalInformation = this.TriggerStart.Formula;

                    channelCrossReference.AddCrossReference(crossReference);
                }
                if (this.UseTriggerHold && this.TriggerHold.IsChannelIncluded(channelCrossReference.SourceChannel))
                {
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Resources.FUNCTION_GENERATOR;
                    crossReference.Task = Resources.HOLDTRIGGER;
                    crossReference.AdditionalInformation = this.TriggerHold.Formula;

                    channelCrossReference.AddCrossReference(crossReference);
                }
                if (this.UseTriggerStop && this.TriggerStop.IsChannelIncluded(channelCrossReference.SourceChannel))
                {
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Resources.FUNCTION_GENERATOR;
                    crossReference.Task = Resources.STOPTRIGGER;
                    crossReference.AdditionalInformation = this.TriggerStop.Formula;

                    channelCrossReference.AddCrossReference(crossReference);
                }
            }
        }
    }
}
