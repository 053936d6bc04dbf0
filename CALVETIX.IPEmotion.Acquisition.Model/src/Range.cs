using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.IO;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Represents a range definition.
    /// </summary>
    public class Range : MonitoringNode
    {
        #region Members


        /// <summary>
        /// Used to store the corresponding record commands for the knownProperties dictionary.
        /// </summary>
        private static Dictionary<string, string> commands;

        /// <summary>
        /// Stores if the command list initiated.
        /// </summary>
        private static bool commandListInited;
        #endregion

        #region Constants
        /// <summary>
        /// Parameter name for "comparisonValueTop".
        /// Used to identify the parameter "comparisonValueTop" in the project file.
        /// Value: "comparisonValueTop"
        /// </summary>
        public const string PARAMETER_COMPARISON_VALUE_TOP = "comparisonValueTop";
        /// <summary>
        /// Parameter name for "comparisonValueBottom".
        /// Used to identify the parameter "comparisonValueBottom" in the project file.
        /// Value: "comparisonValueBottom"
        /// </summary>
        public const string PARAMETER_COMPARISON_VALUE_BOTTOM = "comparisonValueBottom";
        /// <summary>
        /// Parameter name for "outputPlacesLower".
        /// Used to identify the parameter "outputPlacesLower" in the project file.
        /// Value: "outputPlacesLower"
        /// </summary>
        public const string PARAMETER_MESSAGE_OUTPUT_PLACES_LOWER = "outputPlacesLower";
        /// <summary>
        /// Parameter name for "outputPlacesUpper".
        /// Used to identify the parameter "outputPlacesUpper" in the project file.
        /// Value: "outputPlacesUpper"
        /// </summary>
        public const string PARAMETER_MESSAGE_OUTPUT_PLACES_UPPER = "outputPlacesUpper";
        /// <summary>
        /// Parameter name for "outputLowerToWindow".
        /// Used to identify the parameter "outputLowerToWindow" in the project file.
        /// Value: "outputLowerToWindow"
        /// </summary>
        public const string PARAMETER_MESSAGE_OUTPUT_LOWER_TO_WINDOW = "outputLowerToWindow";
        /// <summary>
        /// Parameter name for "outputLowerToChannel".
        /// Used to identify the parameter "outputLowerToChannel" in the project file.
        /// Value: "outputLowerToChannel"
        /// </summary>
        public const string PARAMETER_MESSAGE_OUTPUT_LOWER_TO_CHANNEL = "outputLowerToChannel";
        /// <summary>
        /// Parameter name for "outputLowerToPopup".
        /// Used to identify the parameter "outputLowerToPopup" in the project file.
        /// Value: "outputLowerToPopup"
        /// </summary>
        public const string PARAMETER_MESSAGE_OUTPUT_LOWER_TO_POPUPWINDOW = "outputLowerToPopup";
        /// <summary>
        /// Parameter name for "outputLowerToScript".
        /// Used to identify the parameter "outputLowerToScript" in the project file.
        /// Value: "outputLowerToScript"
        /// </summary>
        public const string PARAMETER_MESSAGE_OUTPUT_LOWER_TO_SCRIPT = "outputLowerToScript";
        /// <summary>
        /// Parameter name for "outputUpperToWindow".
        /// Used to identify the parameter "outputUpperToWindow" in the project file.
        /// Value: "outputUpperToWindow"
        /// </summary>
        public const string PARAMETER_MESSAGE_OUTPUT_UPPER_TO_WINDOW = "outputUpperToWindow";
        /// <summary>
        /// Parameter name for "outputUpperToChannel".
        /// Used to identify the parameter "outputUpperToChannel" in the project file.
        /// Value: "outputUpperToChannel"
        /// </summary>
        public const string PARAMETER_MESSAGE_OUTPUT_UPPER_TO_CHANNEL = "outputUpperToChannel";
        /// <summary>
        /// Parameter name for "outputUpperToPopup".
        /// Used to identify the parameter "outputUpperToPopup" in the project file.
        /// Value: "outputUpperToPopup"
        /// </summary>
        public const string PARAMETER_MESSAGE_OUTPUT_UPPER_TO_POPUPWINDOW = "outputUpperToPopup";
        /// <summary>
        /// Parameter name for "outputUpperToScript".
        /// Used to identify the parameter "outputUpperToScript" in the project file.
        /// Value: "outputUpperToScript"
        /// </summary>
        public const string PARAMETER_MESSAGE_OUTPUT_UPPER_TO_SCRIPT = "outputUpperToScript";
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new empty Range.
        /// </summary>
        public Range()
        {
        }

        public Range(IDServer idServer)
            : base(idServer)
        {
        }

        #endregion

        #region Specific members

        public override bool OutputPlaceUserInterface
        {
            get
            {
                // True if either the lower or the upper limit sends its message to the user
                // interface.
                return (MessageOutputPlacesBottomValue & MessageOutputPlaces.UserInterface) != 0 ||
                       (MessageOutputPlacesTopValue & MessageOutputPlaces.UserInterface) != 0;
            }
        }

        public override bool OutputPlacePopupWindow
        {
            get
            {
                // True if either the lower or the upper limit shows a popup window.
                return (MessageOutputPlacesBottomValue & MessageOutputPlaces.PopupWindow) != 0 ||
                       (MessageOutputPlacesTopValue & MessageOutputPlaces.PopupWindow) != 0;
            }
        }

        /// <summary>
        /// Gets or sets the range operator.
        /// </summary>
        /// <returns>
        /// Returns the current range operator.
        /// </returns>
        /// <value>Can be set to <see cref="ComparisonOperatorRange.Inside"/> or <see cref="ComparisonOperatorRange.Outside"/>.</value>

        public ComparisonOperatorRange ComparisonOperator
        {
            get
            {
                // Outside is the default when no operator has been stored yet.
                return (ComparisonOperatorRange)GetValue(PARAMETER_COMPARISON_OPERATOR, (int)ComparisonOperatorRange.Outside);
            }
            set
            {
                // Setting the current value again records nothing and fires no change.
                if (value == ComparisonOperator)
                {
                    return;
                }

                SetOrAddRecordableValue(PARAMETER_COMPARISON_OPERATOR, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the comparison value for the upper limit.
        /// </summary>
        /// <returns>
        /// Returns the current comparison value.
        /// </returns>

        public string ComparisonValueTop
        {
            get
            {
                return ComparisonFormulaTop.Formula;
            }
            set
            {
                // Setting the same formula text again records nothing and fires no event.
                if (value == ComparisonValueTop)
                {
                    return; // no change
                }

                // The recorder is switched off while the formula is assigned so that the formula's
                // own change is not recorded; only the single RecordSetValue below records it,
                // under this range's parameter name.
                var oldValue = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    ComparisonFormulaTop.Formula = value;
                }
                finally
                {
                    // Restored in finally so that an exception from the formula assignment cannot
                    // leave script recording switched off for the rest of the session.
                    ScriptRecorder.RecorderActive = oldValue;
                }
                // Recording happens after the formula is set, so a failing assignment records
                // nothing.
                RecordSetValue(PARAMETER_COMPARISON_VALUE_TOP, value);
                SetStatus();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the comparison value for the lower limit.
        /// </summary>
        /// <returns>
        /// Returns the comparison value for the lower limit
        /// </returns>

        public string ComparisonValueBottom
        {
            get
            {
                return ComparisonFormulaBottom.Formula;
            }
            set
            {
                if (value == ComparisonValueBottom)
                {
                    return; // no change
                }

                // Same pattern as the upper value: the formula change itself is not recorded, and
                // the previous recorder state is restored even if the assignment throws.
                var oldValue = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    ComparisonFormulaBottom.Formula = value;
                }
                finally
                {
                    ScriptRecorder.RecorderActive = oldValue;
                }
                RecordSetValue(PARAMETER_COMPARISON_VALUE_BOTTOM, value);

                SetStatus();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the output entity for the upper limit message.
        /// </summary>
        /// <returns>
        /// Returns a MessageOutputPlaces flag enum.
        /// <see cref = "CALVETIX.IPEmotion.Acquisition.Model.MessageOutputPlaces" />
        /// </returns>

        public MessageOutputPlaces MessageOutputPlacesTopValue
        {
            get
            {
                return (MessageOutputPlaces)GetValue(PARAMETER_MESSAGE_OUTPUT_PLACES_UPPER, (int)MessageOutputPlaces.Nowhere);
            }
            set
            {
                // Unchanged values return early, so no commands are recorded and no events are
                // fired.
                if (value == MessageOutputPlacesTopValue)
                {
                    return;  // no change
                }
                // The old value is read before the store so each flag can be compared with its
                // previous state below.
                MessageOutputPlaces oldValue = MessageOutputPlacesTopValue;
                // The combined flag value is stored with SetOrAddRecordableValue, while the script
                // records one boolean command per flag that actually changed. For example, going
                // from MessageWindow to MessageWindow|PopupWindow records only the popup parameter
                // as true.
                SetOrAddRecordableValue(PARAMETER_MESSAGE_OUTPUT_PLACES_UPPER, (int)value);

                if ((value & MessageOutputPlaces.MessageWindow) !=
                    (oldValue & MessageOutputPlaces.MessageWindow))
                {
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_UPPER_TO_WINDOW, (value & MessageOutputPlaces.MessageWindow) != 0);
                }
                if ((value & MessageOutputPlaces.OutputChannel) !=
                    (oldValue & MessageOutputPlaces.OutputChannel))
                {
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_UPPER_TO_CHANNEL, (value & MessageOutputPlaces.OutputChannel) != 0);
                }
                if ((value & MessageOutputPlaces.PopupWindow) !=
                    (oldValue & MessageOutputPlaces.PopupWindow))
                {
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_UPPER_TO_POPUPWINDOW, (value & MessageOutputPlaces.PopupWindow) != 0);
                }
                if ((value & MessageOutputPlaces.UserInterface) !=
                    (oldValue & MessageOutputPlaces.UserInterface))
                {
                    // The UserInterface flag is recorded under the script parameter, whose command
                    // executes a program or script on the upper limit.
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_UPPER_TO_SCRIPT, (value & MessageOutputPlaces.UserInterface) != 0);
                }
                SetStatus();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the output entity for the lower limit message.
        /// </summary>
        /// <returns>
        /// Returns a MessageOutputPlaces flag enum.
        /// <see cref = "CALVETIX.IPEmotion.Acquisition.Model.MessageOutputPlaces" />
        /// </returns>

        public MessageOutputPlaces MessageOutputPlacesBottomValue
        {
            get
            {
                return (MessageOutputPlaces)GetValue(PARAMETER_MESSAGE_OUTPUT_PLACES_LOWER, (int)MessageOutputPlaces.Nowhere);
            }
            set
            {
                if (value == MessageOutputPlacesBottomValue)
                {
                    return; // no change
                }
                // The old value is read before the store so each flag can be compared with its
                // previous state below.
                MessageOutputPlaces oldValue = MessageOutputPlacesBottomValue;
                // Same scheme as the upper value: one stored flag value, and one recorded boolean
                // command for each flag that differs from the old value.
                SetOrAddRecordableValue(PARAMETER_MESSAGE_OUTPUT_PLACES_LOWER, (int)value);

                if ((value & MessageOutputPlaces.MessageWindow) !=
                    (oldValue & MessageOutputPlaces.MessageWindow))
                {
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_LOWER_TO_WINDOW, (value & MessageOutputPlaces.MessageWindow) != 0);
                }
                if ((value & MessageOutputPlaces.OutputChannel) !=
                    (oldValue & MessageOutputPlaces.OutputChannel))
                {
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_LOWER_TO_CHANNEL, (value & MessageOutputPlaces.OutputChannel) != 0);
                }
                if ((value & MessageOutputPlaces.PopupWindow) !=
                    (oldValue & MessageOutputPlaces.PopupWindow))
                {
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_LOWER_TO_POPUPWINDOW, (value & MessageOutputPlaces.PopupWindow) != 0);
                }
                if ((value & MessageOutputPlaces.UserInterface) !=
                    (oldValue & MessageOutputPlaces.UserInterface))
                {
                    // The UserInterface flag is recorded under the script parameter, whose command
                    // executes a program or script on the lower limit.
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_LOWER_TO_SCRIPT, (value & MessageOutputPlaces.UserInterface) != 0);
                }
                SetStatus();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion

        #region Base member implementations

        public override int SelectNode()
        {
            // Without a configuration there is nothing to select, and -1 is returned.
            if (Configuration == null)
            {
                return -1;
            }
            // Clears the acquisition tree selection, then every sibling range, so that exactly
            // this range and its range configuration end up selected.
            Configuration.UnselectInAcquisitionTree();

            //unselect all ranges of the current node
            foreach (Range range in Configuration.MonitoringConfiguration.RangeConfiguration.RangeArray)
            {
                range.Selected = false;
            }
            //select the range configuration
            Configuration.MonitoringConfiguration.RangeConfiguration.Selected = true;
            Selected = true;
            FireNodeChange(ConfigurationActions.StatusChanged);
            return 2;
        }

        public override void BuildChannelCrossReference(
            List<ChannelCrossReference> channelCrossReferenceList)
        {
            // One list entry can receive several references from this range, for example when the
            // same channel is both the source and part of a limit formula.
            foreach (ChannelCrossReference cref in channelCrossReferenceList)
            {
                if (SourceChannel == cref.SourceChannel)
                {
                    cref.AddCrossReference(
                        new CALVETIX.IPEmotion.Model.CrossReference
                        {
                            TargetNode = this,
                            Type = Resources.LIMIT,
                            Task = Properties.Resources.INPUT,
                            AdditionalInformation = SourceChannelName + " " + ComparisonOperatorString + " " + ComparisonFormulaTop.Formula + " / " + ComparisonFormulaBottom.Formula
                        }
                    );
                }

                // A channel used inside the upper or lower limit formula is listed as a comparison
                // input. It is checked for each formula separately, so a channel used in both gets
                // two entries.
                if (ComparisonFormulaTop.IsChannelIncluded(cref.SourceChannel))
                {
                    cref.AddCrossReference(
                        new CALVETIX.IPEmotion.Model.CrossReference
                        {
                            TargetNode = this,
                            Type = Resources.LIMIT,
                            Task = Resources.COMPARISON,
                            AdditionalInformation = SourceChannelName + " " + ComparisonOperatorString + " " + ComparisonFormulaTop.Formula + " / " + ComparisonFormulaBottom.Formula
                        }
                    );
                }
                if (ComparisonFormulaBottom.IsChannelIncluded(cref.SourceChannel))
                {
                    cref.AddCrossReference(
                        new CALVETIX.IPEmotion.Model.CrossReference
                        {
                            TargetNode = this,
                            Type = Resources.LIMIT,
                            Task = Resources.COMPARISON,
                            AdditionalInformation = SourceChannelName + " " + ComparisonOperatorString + " " + ComparisonFormulaTop.Formula + " / " + ComparisonFormulaBottom.Formula
                        }
                    );
                }

                if (OutputChannel == cref.SourceChannel)
                {
                    cref.AddCrossReference(
                        new CALVETIX.IPEmotion.Model.CrossReference
                        {
                            TargetNode = this,
                            Type = Resources.LIMIT,
                            Task = Resources.OUTPUT,
                            AdditionalInformation = OutputValueString
                        }
                    );
                }
            }

            // The base class adds its own references after the range-specific ones.
            base.BuildChannelCrossReference(channelCrossReferenceList);
        }

        /// <summary>
        /// Gets an identifier for the type of "IpeMotionNode".
        /// </summary>
        /// <returns>
        /// <see cref="GroupType.Range"/>
        /// </returns>
        public override CALVETIX.IPEmotion.Model.GroupType GetGroup()
        {
            return CALVETIX.IPEmotion.Model.GroupType.Range;
        }

        /// <summary>
        /// Called to delete this range.
        /// Calls DeleteRange on the parent <see cref="RangeConfiguration"/>
        /// to delete this range.
        /// </summary>
        public override void EditDelete()
        {
            // A range that is not under a RangeConfiguration is not deleted.
            AcquisitionNode acquisitionNode = Parent as RangeConfiguration;
            if (acquisitionNode == null)
            {
                return;
            }

            (acquisitionNode as RangeConfiguration).DeleteRange(this);
        }

        /// <summary>
        /// Holds the type of the node.
        /// </summary>
        /// <returns>
        /// <see cref = "AcquisitionNodeType.NODE_TYPE_RANGE" />
        /// </returns>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_RANGE; }
        }

        /// <summary>
        /// Holds the acquisition node group.
        /// </summary>
        /// <returns>
        /// <see cref = "AcquisitionNodeGroups.Range" />
        /// </returns>
        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get { return AcquisitionNodeGroups.Range; }
        }

        /// <summary>
        /// Overwrite to call Init on dependent objects stored in members.
        /// </summary>
        public override void InitId(IDServer idServer)
        {
            base.InitId(idServer);
            // The null checks cover a range whose formula children do not exist yet. Once
            // registered, any change in a formula makes the status be checked again.
            if (ComparisonFormulaTop != null)
            {
                ComparisonFormulaTop.NodeChanged += OnComparisonChannelChanged;
            }
            if (ComparisonFormulaBottom != null)
            {
                ComparisonFormulaBottom.NodeChanged += OnComparisonChannelChanged;
            }
        }

        /// <summary>
        /// Overwrite to unregister events before range is deleted.
        /// </summary>
        public override void UnregisterEvents()
        {
            base.UnregisterEvents();
            if (ComparisonFormulaTop != null)
            {
                // The formulas' own events are unregistered before the range is deleted.
                ComparisonFormulaTop.UnregisterEvents();
            }
            if (ComparisonFormulaBottom != null)
            {
                ComparisonFormulaBottom.UnregisterEvents();
            }
        }
        #endregion

        #region Range specific logic
        /// <summary>
        /// Gets or sets the range operator.
        /// </summary>
        /// <returns>
        /// Returns the current range operator.
        /// </returns>
        /// <value>Can be set to <see cref="ComparisonOperatorRange.Inside"/> or <see cref="ComparisonOperatorRange.Outside"/>.</value>
        public int ComparisonOperatorValue
        {
            get
            {
                return (int)ComparisonOperator;
            }
            set
            {
                // The int is cast straight to the enum without a range check, so validation and
                // change recording stay in the ComparisonOperator setter.
                ComparisonOperator = (ComparisonOperatorRange)value;
            }
        }

        /// <summary>
        /// Gets the ChannelFormula object for the upper limit.
        /// Returns null if it does not exist.
        /// </summary>
        public ChannelFormula ComparisonFormulaTop
        {
            get
            {
                // The formula is found by its child type, and the first matching child wins.
                // Getters and setters that use it without a null check expect the child to exist.
                foreach (var obj in ChildList)
                {
                    if (obj is ChannelFormulaComparisonValueUpper)
                        return obj as ChannelFormulaComparisonValueUpper;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the ChannelFormula object for the lower limit.
        /// Returns null if it does not exist.
        /// </summary>
        public ChannelFormula ComparisonFormulaBottom
        {
            get
            {
                foreach (var obj in ChildList)
                {
                    if (obj is ChannelFormulaComparisonValueLower)
                        return obj as ChannelFormulaComparisonValueLower;
                }
                return null;
            }
        }

        public double GetActualComparisonValueTopAsDouble()
        {
            // Assumes the upper formula child exists.
            return ComparisonFormulaTop.GetActualValueAsDouble();
        }

        public double GetActualComparisonValueBottomAsDouble()
        {
            return ComparisonFormulaBottom.GetActualValueAsDouble();
        }

        /// <summary>
        /// Is called whenever the channel or formula for comparison changes to renew the cross checking list.
        /// </summary>
        void OnComparisonChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            // Any change in a comparison formula only rebuilds the status; nothing is recorded.
            SetStatus();
        }

        public override void SetStatus()
        {
            // Previous status entries are cleared first, and the complete new list is handed over
            // at the end.
            SetConfigurationStatusInfo(null);
            List<ConfigurationStatusInfo> list = new List<ConfigurationStatusInfo>();

            string absPath;
            string Arguments;
            // Path and arguments are resolved up front so the program check below can test whether
            // the file exists.
            GetValidPathAndArguments(InternalProgramPath(), out absPath, out Arguments);

            if (SourceChannel == null)
            {
                list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.NO_SOURCE_CHANNEL, this));
            }
            else
            {
                if (!SourceChannel.Active)
                {
                    list.Add(
                        new ConfigurationStatusInfo(
                            StatusType.STATUS_ERROR,
                            Name,
                            String.Format(Resources.SOURCE_CHANNEL_INACTIVE, SourceChannel.Name),
                            this)
                            );
                }
                if (!SourceChannel.ValidWithoutWarning)
                {
                    list.Add(
                        new ConfigurationStatusInfo(
                            StatusType.STATUS_ERROR,
                            Name,
                            String.Format(Resources.SOURCE_CHANNEL_INVALID, SourceChannel.Name),
                            this)
                            );
                }
            }

            // An empty formula and an invalid formula give different messages. Only one of the two
            // is reported for each limit.
            if (string.IsNullOrEmpty(ComparisonFormulaTop.Formula))
            {
                list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.LIMIT_NO_COMPARISON_VALUE_TOP, this));
            }
            else if (!ComparisonFormulaTop.ValidWithoutWarning)
            {
                list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.LIMIT_INVALID_COMPARISON_VALUE_TOP, this));
            }
            if (string.IsNullOrEmpty(ComparisonFormulaBottom.Formula))
            {
                list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.LIMIT_NO_COMPARISON_VALUE_BOTTOM, this));
            }
            else if (!ComparisonFormulaBottom.ValidWithoutWarning)
            {
                list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.LIMIT_INVALID_COMPARISON_VALUE_BOTTOM, this));
            }

            else if ((MessageOutputPlacesTopValue & MessageOutputPlaces.OutputChannel) == MessageOutputPlaces.OutputChannel ||
                     (MessageOutputPlacesBottomValue & MessageOutputPlaces.OutputChannel) == MessageOutputPlaces.OutputChannel)
            {
                if (OutputChannel == null)
                {
                    list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.NO_OUTPUT_CHANNEL, this));
                }
                else if (OutputValue == null)
                {
                    list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.OUTPUT_VALUE_NOT_DEFINED, this));
                }
                else if (OutputResetValue == null && OutputReset)
                {
                    list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.RESET_VALUE_NOT_DEFINED, this));
                }
                else
                {
                    if (!OutputChannel.Active)
                    {
                        list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.OUTPUT_CHANNEL_INACTIVE, this));
                    }
                    if (!OutputChannel.ValidWithoutWarning)
                    {
                        list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.OUTPUT_CHANNEL_INVALID, this));
                    }
                    if (OutputChannel.PhysicalMin > OutputValueDouble ||
                         OutputChannel.PhysicalMax < OutputValueDouble)
                    {
                        list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.OUTPUT_VALUE_OUT_OF_RANGE, this));
                    }
                    if (OutputReset && (OutputChannel.PhysicalMin > OutputResetValueDouble ||
                                        OutputChannel.PhysicalMax < OutputResetValueDouble))
                    {
                        list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.RESET_VALUE_OUT_OF_RANGE, this));
                    }
                }
            }
            else if ((MessageOutputPlacesTopValue & MessageOutputPlaces.UserInterface) == MessageOutputPlaces.UserInterface ||
                     (MessageOutputPlacesBottomValue & MessageOutputPlaces.UserInterface) == MessageOutputPlaces.UserInterface)
            {
                switch (ProgramType)
                {
                    case ProgramType.ExecutableFile:
                        // An empty program string is not reported as missing.
                        if ((!File.Exists(absPath) && Program != string.Empty))
                        {
                            list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.LIMIT_INVALID_PROGRAM, this));
                        }
                        break;
                    case ProgramType.Script:
                    case ProgramType.ScriptFile:
                        // A missing script is reported only when a script name is set and the
                        // script configuration is otherwise valid.
                        if (Script != string.Empty && !ScriptExist() && ScriptConfigurationIsValid)
                        {
                            list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Properties.Resources.LIMIT_INVALID_SCRIPT, this));
                        }
                        break;
                }
            }

            // A missing image file and an image file that cannot be loaded are reported
            // separately, and only when an image path is set.
            if (ImagePath != string.Empty && !File.Exists(ExistingImageFile) && Name != null)
            {
                list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.SCREEN_INVALID_IMAGE_PATH));
            }
            else if (ImagePath != string.Empty && File.Exists(ExistingImageFile) && Image == null && Name != null)
            {
                list.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.INVALID_IMAGE, this));
            }

            // All entries collected above are passed on together, including when the list is
            // empty.
            AddRangeConfigurationStatusInfo(list);
        }

        public override string ComparisonOperatorString
        {
            get
            {
                // An operator value outside the two known values gives an empty string.
                var start = "";
                switch (ComparisonOperator)
                {
                    case ComparisonOperatorRange.Inside:
                        start = "<>";
                        break;
                    case ComparisonOperatorRange.Outside:
                        start = "><";
                        break;
                }
                return start;
            }
        }


        public string GetComparisonOperatorPreview()
        {
            switch (ComparisonOperator)
            {
                case ComparisonOperatorRange.Outside:
                    return "LimitRangeOut";
                case ComparisonOperatorRange.Inside:
                    return "LimitRangeIn";
            }
            // Any operator value other than Outside or Inside gives an empty preview.
            return String.Empty;
        }

        public override string GetComparisonOperatorString(int direction)
        {
            string start = string.Empty;
            // A positive direction means the upper side and gives ">="; zero or a negative
            // direction gives "<".
            if (direction > 0)
            {
                start = ">=";
            }
            else
            {
                start = "<";
            }
            return start;
        }

        public override bool ComparisonValuesFixed
        {
            get
            {
                // True only if both limits evaluate to constants. A limit formula that depends on
                // a channel makes the values not fixed.
                return ComparisonFormulaBottom.ResultIsConstant && ComparisonFormulaTop.ResultIsConstant;
            }
        }

        #endregion

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The dictionary is static and built once, on the first call from any instance.
                // Every Range shares the same dictionary, and it starts as a copy of the base
                // class entries.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_COMPARISON_OPERATOR, "RangeComparisonOperator");
                    commands.Add(PARAMETER_COMPARISON_VALUE_TOP, "ComparisonValueTop");
                    commands.Add(PARAMETER_COMPARISON_VALUE_BOTTOM, "ComparisonValueBottom");
                    // The combined flag parameters map to an empty command, because the individual
                    // flags are recorded through the per-flag parameters instead.
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_PLACES_LOWER, "");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_LOWER_TO_WINDOW, "OutputLowerLimitToMessageWindow ");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_LOWER_TO_CHANNEL, "OutputLowerLimitToOutputChannel");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_LOWER_TO_POPUPWINDOW, "OutputLowerLimitToPopupWindow");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_LOWER_TO_SCRIPT, "ExecuteProgramOrScriptOnLowerLimit");

                    commands.Add(PARAMETER_MESSAGE_OUTPUT_PLACES_UPPER, "");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_UPPER_TO_WINDOW, "OutputUpperLimitToMessageWindow");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_UPPER_TO_CHANNEL, "OutputUpperLimitToOutputChannel");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_UPPER_TO_POPUPWINDOW, "OutputUpperLimitToPopupWindow");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_UPPER_TO_SCRIPT, "ExecuteProgramOrScriptOnUpperLimit");

                    commandListInited = true;
                }
                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            var result = string.Empty;

            // A range without a parent has no script path and returns an empty string.
            var configBase = this.Parent;
            if (configBase != null)
            {
                var index = configBase.GetChildIndex(this);
                // Only VBScript produces a path. For any other language the result is empty.
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        result = ((IMacroRecording)configBase).HierarchieToScriptCode();
                        // The index is appended only when the parent produced a path, for example
                        // giving "<parent>.LimitRanges.Item(2)".
                        if (result.Length > 0)
                        {
                            result += ".LimitRanges.Item(" + index + ")";
                        }
                        break;
                }
            }
            return result;
        }
    }
    #region Enums 

    /// <summary>
    /// Enumerations indicating the comparison operatos for the range.
    /// </summary>
    public enum ComparisonOperatorRange
    {
        /// <summary>
        /// The value range will be left if the comparison value falls below the lower boundary or exceeds the upper boundary.
        /// </summary>
        /// <remarks>
        /// Corresponds to "value below lower boundary || value above upper boundary".
        /// </remarks>
        Outside,

        /// <summary>
        /// The comparison value lies above the lower boundary and below the upper boundary.
        /// </summary>
        /// <remarks>
        /// Corresponds to "value above lower boundary &amp;&amp; value below upper boundary".
        /// </remarks>
        Inside
    };
    #endregion Enums
}
