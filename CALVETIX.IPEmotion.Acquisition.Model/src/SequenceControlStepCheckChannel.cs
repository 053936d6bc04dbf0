/*
 * A sequence-control step that checks a numeric channel against a comparison formula, using an
 * operator and a tolerance. The channel is kept both as an ID in the step's value store and as a
 * cached reference. The step subscribes to that channel's NodeChanged events and rebuilds its
 * error list whenever the channel, the formula or the channel's state changes. When the channel is
 * deleted or switched between global and local, the step records a broken link and clears the ID;
 * ResolveBrokenLink later attaches a replacement channel. The formula is the first ChannelFormula
 * child node, and its text is exposed as ComparisonValue and StepValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class SequenceControlStepCheckChannel : SequenceControlStep
    {
        /// <summary>
        /// Keys into the step's value store. KnownProperties maps four of them to property names;
        /// the channel name key is not mapped. The name is stored next to the ID so that EditPaste
        /// can look the channel up by both.
        /// </summary>
        public const string PARAMETER_SOURCE_CHANNEL = "sourceChannel";
        public const string PARAMETER_SOURCE_CHANNEL_NAME = "sourceChannelName";
        public const string PARAMETER_COMPARISON_OPERATOR = "comparisonOperator";
        public const string PARAMETER_COMPARISON_VALUE = "comparisonValue";
        public const string PARAMETER_TOLERANCE = "tolerance";

        /// <summary>
        /// Cached channel for SourceChannelId, filled lazily by the SourceChannel getter. Code that
        /// replaces it with a subscribed channel first detaches OnSourceChannelChanged from the old
        /// one.
        /// </summary>
        protected Channel sourceChannel;

        #region Properties
        public Channel SourceChannel
        {
            get
            {
                // The lookup runs only when a configuration is attached. A failed lookup leaves
                // null, so the next read tries again.
                if (sourceChannel == null && Configuration != null)
                {
                    sourceChannel = Configuration.GetChannelById(SourceChannelId);
                }
                return sourceChannel;
            }
            set
            {
                // Writes are ignored without a configuration, and they do nothing when the channel
                // is unchanged: null while the ID is 0, or a channel whose ID is already stored.
                if (Configuration == null) return;
                if (value == null && SourceChannelId == 0) return;
                if (value != null && SourceChannelId == value.ID) return;

                // A non-numeric channel is rejected before any state changes.
                if (value != null && !value.IsNumber())
                {
                    throw new ParameterValueInvalidException(Properties.Resources.CHANNEL_NOT_TYPE_NUMBER);
                }

                // Assigning the ID runs the SourceChannelId setter. That setter re-resolves the
                // cached channel, moves the event subscription, stores the channel name and
                // refreshes the status. The channel object itself is only passed to
                // RecordSetValue.
                SourceChannelId = (value == null) ? 0 : value.ID;
                RecordSetValue(PARAMETER_SOURCE_CHANNEL, value);
            }
        }

        public ComparisonOperator ComparisonOperator
        {
            // Operator is stored as an int; an unset step reads as Larger (5).
            get { return (ComparisonOperator)GetValue(PARAMETER_COMPARISON_OPERATOR, ComparisonOperator.Larger); }
            set
            {
                // The equality guard keeps an unchanged value from firing a ConfiguredRtInit node
                // change.
                if (value == ComparisonOperator) return;

                SetOrAddRecordableValue(PARAMETER_COMPARISON_OPERATOR, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Reads and writes the text of the first ChannelFormula child, not a value in the step's
        /// store.
        /// </summary>
        public string ComparisonValue
        {
            get
            {
                return ComparisonFormula.Formula;
            }
            set
            {
                if (value == ComparisonValue) return;
                // The recorder is switched off while the formula text is set, so the formula
                // node's own change is not recorded. The value is recorded below under this step's
                // comparisonValue key. The finally block restores the previous recorder state even
                // if setting the formula throws.
                bool recordActiveBack = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    ComparisonFormula.Formula = value;                    
                }
                finally
                {                    
                    ScriptRecorder.RecorderActive = recordActiveBack;
                }

                RecordSetValue(PARAMETER_COMPARISON_VALUE, value);

                // The status is rebuilt because an empty or invalid formula produces an error
                // entry.
                SetStatus();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public double Tolerance
        {
            // Defaults to 0.0. TaskDescription prints this value after the ± sign.
            get { return (double)(GetValue(PARAMETER_TOLERANCE, 0.0)); }
            set
            {
                if (value == Tolerance) return;

                SetOrAddRecordableValue(PARAMETER_TOLERANCE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// After the base assigns IDs, and only when a configuration is attached, this hooks the
        /// formula's NodeChanged event. It then resolves the source channel again from the stored
        /// ID, moves the OnSourceChannelChanged subscription to that channel and rebuilds the
        /// status.
        /// </summary>
        public override void InitId(CALVETIX.Shared.Model.IDServer idServer)
        {
            base.InitId(idServer);
            if(Configuration != null)
            {
                if (ComparisonFormula != null)
                {
                    ComparisonFormula.NodeChanged += new AcquisitionNodeChangedEventHandler(ComparisonFormula_NodeChanged);
                }
                if(sourceChannel != null)
                    sourceChannel.NodeChanged -= OnSourceChannelChanged;
                sourceChannel = Configuration.GetChannelById(SourceChannelId);
                if(sourceChannel != null)
                    sourceChannel.NodeChanged += OnSourceChannelChanged;
                SetStatus();
            }
        }

        /// <summary>
        /// A source step of a different type goes to PasteDifferentSteps. A CheckChannel source is
        /// copied by the base first, and then its channel is looked up again in this configuration
        /// by ID and stored name. The status and node change at the end run on every path,
        /// including when the source is not a step at all.
        /// </summary>
        public override void EditPaste(CALVETIX.IPEmotion.Model.IpeMotionNode sourceNode, int insertIndex)
        {
            SequenceControlStep src = sourceNode as SequenceControlStep;
            if (src != null)
            {
                if (src.StepType != StepType.CheckChannel)
                {
                    this.PasteDifferentSteps(sourceNode, src);
                }
                else
                {
                    base.EditPaste(sourceNode, insertIndex);
                    // With no cached channel at this point, the channel ID and name entries are
                    // removed from this step's store.
                    if (sourceChannel == null)
                    {
                        RemoveValue(PARAMETER_SOURCE_CHANNEL);
                        RemoveValue(PARAMETER_SOURCE_CHANNEL_NAME);
                    }

                    SequenceControlStepCheckChannel srcCheckChannel = sourceNode as SequenceControlStepCheckChannel;
                    if (srcCheckChannel != null)
                    {
                        // An empty string is used when the source step never stored a channel
                        // name.
                        String sourceChannelName = (String)srcCheckChannel.GetValue(PARAMETER_SOURCE_CHANNEL_NAME, String.Empty);

                        // release the registered event at current channel reference
                        if( sourceChannel != null)
                            sourceChannel.NodeChanged -= OnSourceChannelChanged;

                        // search the current reference for the source channel-object
                        sourceChannel = Configuration.GetChannelByIdAndName(srcCheckChannel.SourceChannelId, sourceChannelName);

                        // if the channel is found by searching, then look for changes during edit/cut
                        if (sourceChannel != null)
                        {
                            sourceChannel.NodeChanged += new AcquisitionNodeChangedEventHandler(OnSourceChannelChanged);
                            // If the ID already matches, the setter returns early. Otherwise it
                            // goes through SourceChannelId, which detaches and re-attaches the
                            // handler on the channel that was just found.
                            SourceChannel = sourceChannel;
                        }
                    }
                }
            }

            SetStatus();
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

        private void ComparisonFormula_NodeChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            SetStatus();
        }

        /// <summary>
        /// After the base status, this collects error entries and adds them together. A missing
        /// channel gives one entry. An existing channel can give both an inactive entry and an
        /// invalid entry. The formula gives either an empty entry or an invalid entry, never both.
        /// Example: an inactive but otherwise valid channel with an empty formula gives two
        /// entries.
        /// </summary>
        public override void SetStatus()
        {
            base.SetStatus();

            List<ConfigurationStatusInfo> statusList = new List<ConfigurationStatusInfo>();
            // Reading SourceChannel may trigger the lazy lookup by ID.
            if (SourceChannel == null)
            {
                statusList.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.NO_SOURCE_CHANNEL, this));                
            }
            else
            {
                if (!SourceChannel.Active)
                {
                    statusList.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.SOURCE_CHANNEL_INACTIVE, this));
                }                
                if (!SourceChannel.ValidWithoutWarning)
                {
                    statusList.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.SOURCE_CHANNEL_INVALID, this));
                }
            }
            if (String.IsNullOrEmpty(ComparisonFormula.Formula))
            {
                statusList.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.LIMIT_NO_COMPARISON_VALUE, this));
            }
            else if (!ComparisonFormula.ValidWithoutWarning)
            {
                statusList.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.LIMIT_INVALID_COMPARISON_VALUE, this));
            }

            AddRangeConfigurationStatusInfo(statusList);
        }
        #endregion

        #region Events
        /// <summary>
        /// Stored as a uint under the sourceChannel key and returned as an int; 0 means no channel.
        /// The getter never touches the cached channel.
        /// </summary>
        public int SourceChannelId
        {
            get { return (int)((uint)(GetValue(PARAMETER_SOURCE_CHANNEL, 0u))); }
            set
            {
                if (value == SourceChannelId) return;

                SetOrAddValue(PARAMETER_SOURCE_CHANNEL, (uint)value);
                // Without a configuration only the ID is stored. The channel is resolved later by
                // InitId or by the SourceChannel getter.
                if (Configuration != null)
                {
                    if(sourceChannel != null)
                        sourceChannel.NodeChanged -= OnSourceChannelChanged;
                    sourceChannel = Configuration.GetChannelById(value);
                    if (sourceChannel != null)
                    {
                        sourceChannel.NodeChanged += OnSourceChannelChanged;
                        // The name is saved next to the ID so that a later paste can match the
                        // channel by ID and name.
                        SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, sourceChannel.Name);
                    }
                    SetStatus();
                }

                // The node change fires even when no configuration is attached.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// The flags are checked in a fixed order and only the first match is handled. Deletion or
        /// a global/local switch breaks the link. Activity, status and name changes only rebuild
        /// the status, and a name change also stores the new name. Any other flag is ignored.
        /// </summary>
        private void OnSourceChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted
                || (e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
            {
                // The broken link is recorded before the ID is cleared, so it receives the old
                // channel ID.
                AddBrokenLink(this, SourceChannelId, BrokenLinkControl.InputChannel);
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
            if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
            {
                // The name is stored only when the event comes from the channel this step
                // currently references.
                if (sender == SourceChannel)
                {
                    SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, ((Channel)sender).Name);
                }

                SetStatus();
                return;
            }
        }

        /// <summary>
        /// Handles only Channel nodes whose broken link was recorded as an input channel. Setting
        /// the ID resolves and subscribes to the channel, and then the node itself is cached.
        /// </summary>
        protected override void ResolveBrokenLink(CALVETIX.IPEmotion.Model.IpeMotionNode node, object extraInfo)
        {
            if (!(node is Channel)) return;

            if ((BrokenLinkControl)extraInfo == BrokenLinkControl.InputChannel)
            {
                SourceChannelId = node.ID;
                sourceChannel = node as Channel;
                SetStatus();
            }
        }
        #endregion

        #region Helperfunctions
        /// <summary>
        /// Reads the cached field rather than the SourceChannel getter, so it stays empty until the
        /// channel has been resolved.
        /// </summary>
        public String SourceChannelName
        {
            get
            {
                if(sourceChannel == null)
                {
                    return String.Empty;
                }
                else
                {
                    return sourceChannel.Name;
                }
            }
        }

        /// <summary>
        /// Any operator value without a case yields an empty string.
        /// </summary>
        public String ComparisonOperatorString
        {
            get
            {
                switch (ComparisonOperator)
                {
                    case ComparisonOperator.Less: return "<";
                    case ComparisonOperator.LessOrEqual: return "<=";
                    case ComparisonOperator.Equal: return "=";
                    case ComparisonOperator.Unequal: return "!=";
                    case ComparisonOperator.LargerOrEqual: return ">=";
                    case ComparisonOperator.Larger: return ">";
                    default: return String.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the first ChannelFormula among the children, or null if there is none.
        /// </summary>
        private ChannelFormula ComparisonFormula
        {
            get
            {
                return (from parObj in ChildList.OfType<ChannelFormula>() select parObj).FirstOrDefault();
            }
        }

        public override string StepValue
        {
            get { return ComparisonValue; }
            set { ComparisonValue = value; }
        }

        public override void UnRegisterEvents()
        {
            if (ComparisonFormula != null)
            {
                ComparisonFormula.NodeChanged -= ComparisonFormula_NodeChanged;
            }
            if (sourceChannel != null)
            {
                sourceChannel.NodeChanged -= OnSourceChannelChanged;
            }
        }

        /// <summary>
        /// Collects visible channel children except the comparison formula. It recurses into every
        /// child, whether or not that child was added.
        /// </summary>
        public override void GetGlobalChannels(IList list)
        {
            foreach (AcquisitionNode node in childList)
            {
                if (node is Channel && !(node is ChannelFormula) && node.IsVisible())
                {
                    list.Add(node as Channel);
                }
                node.GetGlobalChannels(list);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Example: source channel "Speed", operator Larger, formula "100" and tolerance 0.5 give
        /// "Speed" &gt; "100" ±0.5. The result is empty when no channel has been resolved.
        /// </summary>
        public override string TaskDescription
        {
            get
            {
                if (!String.IsNullOrEmpty(SourceChannelName))
                    return String.Format("\"{0}\" {1} \"{2}\" ±{3}", new Object[] { SourceChannelName, ComparisonOperatorString, ComparisonFormula.Formula, Tolerance });
                else
                    return String.Empty;
            }
        }

        public override string StepTypeName
        {
            get { return Properties.Resources.SEQUENCE_CONTROL_STEP_TYPE_CHECK_CHANNEL; }
        }

        public override StepType StepType
        {
            get { return StepType.CheckChannel; }
        }

        /// <summary>
        /// Adds an input cross-reference for every list entry whose source channel is this step's
        /// channel, then lets the base add its own.
        /// </summary>
        public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
        {
            foreach (ChannelCrossReference channelCrossReference in channelCrossReferenceList)
            {
                if (SourceChannel == channelCrossReference.SourceChannel)
                {
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Properties.Resources.SEQUENCE_CONTROL_STEP_CHECK_CHANNEL;
                    crossReference.Task = Properties.Resources.INPUT;
                    crossReference.AdditionalInformation = SourceChannelName + " " + ComparisonOperatorString + " " + ComparisonFormula.Formula;
                    channelCrossReference.AddCrossReference(crossReference);
                }
            }
            base.BuildChannelCrossReference(channelCrossReferenceList);
        }

        /// <summary>
        /// Static, so all CheckChannel steps share one table. It is built on first access from the
        /// base table plus this step's four keys.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_SOURCE_CHANNEL, "SourceChannel");
                    commands.Add(PARAMETER_COMPARISON_OPERATOR, "ComparisonOperator");
                    commands.Add(PARAMETER_COMPARISON_VALUE, "ComparisonValue");
                    commands.Add(PARAMETER_TOLERANCE, "Tolerance");
                    commandListInited = true;
                }

                return commands;
            }
        }

        /// <summary>
        /// Returns a path only for VBScript and only when the base path is non-empty. The interface
        /// name depends on whether the grandparent node is a profile generator.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            String sourceLine = base.HierarchieToScriptCode();
            if (sourceLine.Length < 1)
                return String.Empty;

            ScriptLanguage scriptLanguage = CALVETIX.Shared.ScriptRecorder.Language;
            if (scriptLanguage == ScriptLanguage.VBScript)
            {
                if (Parent.Parent is ProfileGeneratorBase)
                    return sourceLine + ".GetInterface(\"IProfileGeneratorStepCheckChannel\")";
                else
                    return sourceLine + ".GetInterface(\"ISequenceControlStepCheckChannel\")";
            }
            else
                return String.Empty;
        }
        #endregion
    }
}
