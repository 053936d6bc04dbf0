/*
 * Represents one limit in the monitoring tree: a source channel is compared against a comparison
 * formula, and the result can be sent to a message window, an output channel, a popup or a program
 * or script. Most settings live in the node's parameter store under the string keys declared
 * below. The comparison formula, however, is the first ChannelFormula found among the node's
 * children. Each setter stores its value, records it for macro scripts, re-runs SetStatus and then
 * raises a change event. SetStatus gathers warnings about the source, comparison, output channel,
 * program or script and image into one list, and it runs only while the parent is a
 * LimitConfiguration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.ImportPluginInterface;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Settings are read with GetValue and written with SetOrAddRecordableValue, using the
    /// parameter keys below; the comparison formula is the exception and is found as a child node.
    /// </summary>
    public class Limit : MonitoringNode
    {
        // pulic constants

        public const string PARAMETER_COMPARISON_VALUE = "comparisonValue";

        /// <summary>
        /// This key holds the whole MessageOutputPlaces flag set as an int. The four keys after it
        /// are only recorded, as booleans, for macro scripts when one flag changes.
        /// </summary>
        public const string PARAMETER_MESSAGE_OUTPUT_PLACES = "outputPlaces";
        public const string PARAMETER_MESSAGE_OUTPUT_TO_WINDOW = "outputToWindow";
        public const string PARAMETER_MESSAGE_OUTPUT_TO_CHANNEL = "outputToChannel";
        public const string PARAMETER_MESSAGE_OUTPUT_TO_POPUPWINDOW = "outputToPopup";
        public const string PARAMETER_MESSAGE_OUTPUT_TO_SCRIPT = "outputToScript";


        #region  macro interface

        /// <summary>
        /// Shared by every Limit instance and built once, lazily, by KnownProperties;
        /// commandListInited tells that property whether the dictionary is already filled.
        /// </summary>
        static Dictionary<string, string> commands = null;
        static bool commandListInited = false;

        #endregion


        #region Properties

        /// <summary>
        /// Returns if we show a user Interface
        /// </summary>
        public override bool OutputPlaceUserInterface
        {
            // Masking keeps only the UserInterface flag, so any result other than Nowhere means
            // the flag is present in the stored set.
            get { return (MessageOutputPlaces & MessageOutputPlaces.UserInterface) != MessageOutputPlaces.Nowhere; }
        }

        /// <summary>
        /// Returns if we show a popup window
        /// </summary>
        public override bool OutputPlacePopupWindow
        {
            // Works the same way for the PopupWindow flag; for example, a stored set of
            // PopupWindow plus MessageWindow makes this true.
            get { return (MessageOutputPlaces & MessageOutputPlaces.PopupWindow) != MessageOutputPlaces.Nowhere; }
        }

        /// <summary>
        /// Gets the Calculation Instruction
        /// </summary>
        public override string CalculationInstruction
        {
            get
            {
                // Builds text such as "Speed > 100" from the source-channel parameter, the
                // operator symbol and the formula text; this needs a ChannelFormula child, because
                // ComparisonFormula returns null without one.
                return GetValue(PARAMETER_SOURCE_CHANNEL_NAME, string.Empty) + " " +
                       ComparisonOperatorString + " " +
                       ComparisonFormula.Formula;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// This method is called when another node is selected 
        /// </summary>
        /// <returns>
        /// Returns the >>Priority<< of the selection.
        /// If there is no configuration we return -1 
        /// </returns>
        public override int SelectNode()
        {
            // With no configuration nothing is changed, and -1 is returned as the priority.
            if (Configuration == null)
                return -1;

            // Clears the acquisition-tree selection first and then every limit in the list, so
            // that afterwards only this limit and its LimitConfiguration group are marked
            // selected.
            Configuration.UnselectInAcquisitionTree();

            foreach (AcquisitionNode node in Configuration.MonitoringConfiguration.LimitConfiguration.LimitArray)
                node.Selected = false;
            Configuration.MonitoringConfiguration.LimitConfiguration.Selected = true;
            Selected = true;

            // Listeners are told about the selection change before the fixed priority 2 is
            // returned.
            FireNodeChange(ConfigurationActions.StatusChanged);

            return 2;
        }

        /// <summary>
        /// Build the channel cross-reference list.
        /// </summary>
        /// <param name="channelCrossReferenceList">List of all channel cross-references</param>
        public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
        {
            // Each channel entry can receive up to three references, one per role: INPUT when it
            // is the source, COMPARISON when the formula uses it, and OUTPUT when it is the output
            // channel. A channel that fills two roles gets two references.
            foreach (ChannelCrossReference channelCrossReference in channelCrossReferenceList)
            {
                if (SourceChannel == channelCrossReference.SourceChannel)
                {
                    // add reference in target channel
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Resources.LIMIT;
                    crossReference.Task = Resources.INPUT;
                    crossReference.AdditionalInformation = SourceChannelName + " " + ComparisonOperatorString + " " + ComparisonFormula.Formula;

                    channelCrossReference.AddCrossReference(crossReference);
                }

                // The formula decides whether the channel appears in its expression, so a
                // comparison against another channel is cross-referenced as well.
                if (ComparisonFormula.IsChannelIncluded(channelCrossReference.SourceChannel))
                {
                    // add reference in target channel
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Resources.LIMIT;
                    crossReference.Task = Resources.COMPARISON;
                    crossReference.AdditionalInformation = SourceChannelName + " " + ComparisonOperatorString + " " + ComparisonFormula.Formula;

                    channelCrossReference.AddCrossReference(crossReference);
                }

                if (OutputChannel == channelCrossReference.SourceChannel)
                {
                    // add reference in target channel
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Resources.LIMIT;
                    crossReference.Task = Resources.OUTPUT;
                    // The output reference describes the value written to the channel, not the
                    // limit condition.
                    crossReference.AdditionalInformation = OutputValueString;

                    channelCrossReference.AddCrossReference(crossReference);
                }
            }

            // The base class adds its own references after the limit-specific ones.
            base.BuildChannelCrossReference(channelCrossReferenceList);
        }
     
        /// <summary>
        /// Comparison Operator (for limit)
        /// </summary>
        public ComparisonOperator ComparisonOperator
        {
            // Stored as an int; when the parameter is missing, the operator defaults to Larger.
            get { return (ComparisonOperator)GetValue(PARAMETER_COMPARISON_OPERATOR, (int)Model.ComparisonOperator.Larger); }
            set
            {
                // An unchanged value returns early, so nothing is recorded and no change event is
                // raised.
                if (value == ComparisonOperator)
                    return;

                SetOrAddRecordableValue(PARAMETER_COMPARISON_OPERATOR, (int)value);
               
                // ConfiguredRtInit is raised because the operator affects the runtime
                // configuration.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Comparison value (for limit)
        /// </summary>
        public string ComparisonValue
        {
            // The value is the formula text of the child ChannelFormula, not a stored parameter.
            get { return ComparisonFormula.Formula; }
            set
            {
                if (value == ComparisonValue)
                    return;

                // Do not record setting of formula
                bool OldRecorderState = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    ComparisonFormula.Formula = value;
                }
                finally
                {
                    ScriptRecorder.RecorderActive = OldRecorderState;
                }

                // This records the change for macro scripts under the limit's own key after the
                // formula has taken the new value.
                RecordSetValue(PARAMETER_COMPARISON_VALUE, value);
                // The new formula may be empty or invalid, so the warnings are computed again
                // before listeners are notified.
                SetStatus();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Message Output Places
        /// </summary>
        public MessageOutputPlaces MessageOutputPlaces
        {
            // Stored as an int; when the parameter is missing, the set defaults to Nowhere.
            get { return (MessageOutputPlaces)GetValue(PARAMETER_MESSAGE_OUTPUT_PLACES, (int)MessageOutputPlaces.Nowhere); }
            set
            {
                if (value == MessageOutputPlaces)
                    return;

                // The old set is read before storing the new one so that each flag can be compared
                // with its previous state.
                MessageOutputPlaces OldValue = MessageOutputPlaces;
                SetOrAddRecordableValue(PARAMETER_MESSAGE_OUTPUT_PLACES, (int)value);

                // Each flag is recorded only when that bit changes. For example, going from
                // MessageWindow to MessageWindow plus PopupWindow records only outputToPopup =
                // true.
                if ((value & MessageOutputPlaces.MessageWindow) != (OldValue & MessageOutputPlaces.MessageWindow))
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_TO_WINDOW, (value & MessageOutputPlaces.MessageWindow) != MessageOutputPlaces.Nowhere);

                if ((value & MessageOutputPlaces.OutputChannel) != (OldValue & MessageOutputPlaces.OutputChannel))
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_TO_CHANNEL, (value & MessageOutputPlaces.OutputChannel) != MessageOutputPlaces.Nowhere);

                if ((value & MessageOutputPlaces.PopupWindow) != (OldValue & MessageOutputPlaces.PopupWindow))
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_TO_POPUPWINDOW, (value & MessageOutputPlaces.PopupWindow) != MessageOutputPlaces.Nowhere);

                // The UserInterface flag is recorded under the outputToScript key, which
                // KnownProperties maps to ExecuteProgramOrScript.
                if ((value & MessageOutputPlaces.UserInterface) != (OldValue & MessageOutputPlaces.UserInterface))
                    RecordSetValue(PARAMETER_MESSAGE_OUTPUT_TO_SCRIPT, (value & MessageOutputPlaces.UserInterface) != MessageOutputPlaces.Nowhere);

                // The output places decide which output-channel and program checks SetStatus
                // performs, so it runs again here.
                SetStatus();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Plain constructor
        /// </summary>
        public Limit()
        { }

        /// <summary>
        /// Constructor with a new node id.
        /// </summary>
        /// <param name="idServer"></param>
        public Limit(IDServer idServer)
            : base(idServer)
        { }


        /// <summary>
        /// Initializes the id after object was instantiated.
        /// This method is used, if e.g. a new object was created by using "Paste".
        /// </summary>
        /// <param name="idServer"></param>
        public override void InitId(IDServer idServer)
        {
            // The base ids are set first. The formula's change event is hooked only if a
            // ChannelFormula child already exists at this point.
            base.InitId(idServer);
            if (ComparisonFormula != null)
            {
                // Any change in the formula node re-runs SetStatus through
                // OnComparisonChannelChanged.
                ComparisonFormula.NodeChanged += OnComparisonChannelChanged;
            }
        }

        /// <summary>
        /// Returns name of entry in the hierarchy control.
        /// </summary>
        /// <returns>Name of entry in the hierarchy control.</returns>
        public override GroupType GetGroup()
        {
            return GroupType.Limit;
        }

        /// <summary>
        /// Deletes the limit
        /// </summary>
        public override void EditDelete()
        {
            // Deletion is delegated to the parent list; a limit whose parent is not a
            // LimitConfiguration is left untouched.
            LimitConfiguration limitConfiguration = parent as LimitConfiguration;
            if (limitConfiguration == null) return;

            limitConfiguration.DeleteLimit(this);
        }

        #endregion

        // ***** AcquisitionNode.- overrides *****

        /// <summary> 
        /// Acquisition style node type query. 
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        { get { return AcquisitionNodeType.NODE_TYPE_LIMIT; } }


        /// <summary> 
        /// Acquisition style node group query. 
        /// </summary>
        public override AcquisitionNodeGroups AcquisitionNodeGroup
        { get { return AcquisitionNodeGroups.Limit; } }


        /// <summary> 
        /// Remove the event handlers. 
        /// </summary>
        public override void UnregisterEvents()
        {
            // remove the channel event handlers
            base.UnregisterEvents();
            // After the base handlers are removed, the formula child is asked to remove its own
            // handlers, if it exists.
            if (ComparisonFormula != null)
            {
                ComparisonFormula.UnregisterEvents();
            }
        }

        /// <summary>
        /// Gets and sets the comparison operator as int
        /// </summary>
        public int ComparisonOperatorValue
        {
            // Exposes the operator as an int for callers that work with numbers.
            get { return (int)ComparisonOperator; }
            // Any int is cast without a check; a value that is not a named operator makes
            // ComparisonOperatorString return an empty string.
            set { ComparisonOperator = (ComparisonOperator) value; }
        }
        
        /// <summary>
        /// Gets the channel formula for calculating the comparison value
        /// </summary>
        public ChannelFormula ComparisonFormula
        {
            get
            {
                // Scans the children on every access and returns the first ChannelFormula, or null
                // when there is none.
                foreach(IParamObject obj in ChildList){
                    if(obj is ChannelFormula)
                    {
                        return obj as ChannelFormula;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// return ChannelFormula.GetActualValueAsDouble()
        /// </summary>
        /// <returns>ChannelFormula.GetActualValueAsDouble()</returns>
        public double GetActualComparisonValueAsDouble()
        {
            // Requires a ChannelFormula child; the current formula value is returned as a double.
            return ComparisonFormula.GetActualValueAsDouble();
        }

        void OnComparisonChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            // Keeps the warnings current when the formula node reports a change.
            SetStatus();
        }


        /// <summary>
        /// True if the limit-border is a constant.
        /// </summary>
        public override bool ComparisonValuesFixed
        {
            // True when the formula evaluates to a constant rather than depending on channels;
            // this also requires the formula child.
            get { return ComparisonFormula.ResultIsConstant; }
        }

        /// <summary>
        /// Check the limit and set the configuration error.
        /// </summary>
        public override void SetStatus()
        {
            // A limit that is not under a LimitConfiguration keeps its existing status information
            // unchanged.
            if (!(parent is LimitConfiguration))
            {
                return;
            }

            // search for errors in the limit configuration and set configuration error list accordingly.
            SetConfigurationStatusInfo(null);

            // Warnings are collected here and added in one call at the end, after the existing
            // status was cleared just before.
            List<ConfigurationStatusInfo> configurationStatusInfoList = new List<ConfigurationStatusInfo>();

            string fileName;
            string arguments;
            // Resolves the program path once; fileName is used only in the ExecutableFile case
            // below.
            GetValidPathAndArguments(InternalProgramPath(), out fileName, out arguments);

            // source channel
            if (SourceChannel == null)
            {
                // Every finding in this method is a STATUS_WARNING, and each one names this limit.
                configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                    Name, Resources.NO_SOURCE_CHANNEL, this));
            }
            else
            {
                // Inactive and invalid are checked independently, so a source channel can produce
                // both warnings.
                if (!SourceChannel.Active)
                {
                    configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                    Name, String.Format(Resources.SOURCE_CHANNEL_INACTIVE, SourceChannel.Name), this));
                }
                if (!SourceChannel.ValidWithoutWarning)
                {
                    configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                    Name, String.Format(Resources.SOURCE_CHANNEL_INVALID, SourceChannel.Name), this));
                }
            }
            // comparison value
            if (string.IsNullOrEmpty(ComparisonFormula.Formula))
            {
                // An empty formula gets one warning; formula validity is checked only when some
                // text is present.
                configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                    Name, Resources.LIMIT_NO_COMPARISON_VALUE, this));
            }
            else if (!ComparisonFormula.ValidWithoutWarning)
            {
                configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                    Name, Resources.LIMIT_INVALID_COMPARISON_VALUE, this));
            }

            // output channel
            if ((MessageOutputPlaces & MessageOutputPlaces.OutputChannel) == MessageOutputPlaces.OutputChannel)
            {
                // These checks run only when the OutputChannel flag is set. The chain stops at the
                // first missing piece, in the order channel, output value, reset value, so the
                // range checks below always have values to compare.
                if (OutputChannel == null)
                {
                    configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                        Name, Resources.NO_OUTPUT_CHANNEL, this));
                }
                else if (OutputValue == null)
                {
                    configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                        Name, Resources.OUTPUT_VALUE_NOT_DEFINED, this));
                }
                else if (OutputResetValue == null && OutputReset == true)
                {
                    configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                        Name, Resources.RESET_VALUE_NOT_DEFINED, this));
                }
                else
                {
                    if (!OutputChannel.Active)
                    {
                        configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                        Name, Resources.OUTPUT_CHANNEL_INACTIVE, this));
                    }
                    if (!OutputChannel.ValidWithoutWarning)
                    {
                        configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                        Name, Resources.OUTPUT_CHANNEL_INVALID, this));
                    }
                    // The limits are inclusive. For example, with PhysicalMin 0, PhysicalMax 10
                    // and an output value of 12, the out-of-range warning is added, while a value
                    // of 10 passes.
                    if (OutputChannel.PhysicalMin > OutputValueDouble ||
                        OutputChannel.PhysicalMax < OutputValueDouble)
                    {
                        configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                        Name, Resources.OUTPUT_VALUE_OUT_OF_RANGE, this));
                    }
                    // The reset value is range-checked only when a reset is configured.
                    if (OutputReset == true)
                    {
                        if (OutputChannel.PhysicalMin > OutputResetValueDouble ||
                        OutputChannel.PhysicalMax < OutputResetValueDouble)
                        {
                            configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                            Name, Resources.RESET_VALUE_OUT_OF_RANGE, this));
                        }
                    }
                }
            }

            // user interface
            if ((MessageOutputPlaces & MessageOutputPlaces.UserInterface) == MessageOutputPlaces.UserInterface)
            {
                // Program and script checks apply only when the UserInterface flag is set.
                switch (ProgramType)
                {
                    case ProgramType.ExecutableFile:
                        // A missing executable is reported only when a program is configured; an
                        // empty Program gives no warning.
                        if (!File.Exists(fileName) && Program != String.Empty)
                        {
                            configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                                Name, Resources.LIMIT_INVALID_PROGRAM, this));
                        }
                        break;
                    case ProgramType.Script:
                    case ProgramType.ScriptFile:
                        // Both script types share one check. It warns only when a script is named,
                        // it does not exist and ScriptConfigurationIsValid is true.
                        if (Script != String.Empty && !ScriptExist() && ScriptConfigurationIsValid)
                        {
                            configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                                Name, Resources.LIMIT_INVALID_SCRIPT, this));
                        }
                        break;
                }
            }

            // The image checks run whatever the output places are. A missing file gives one
            // warning, and this warning is built without a reference to this node.
            if (ImagePath != String.Empty && !File.Exists(ExistingImageFile) && Name != null)
            {
                configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                        Name, Resources.SCREEN_INVALID_IMAGE_PATH));
            }
            else
            {
                // When the file exists but no Image could be obtained, a different warning is
                // given.
                if (ImagePath != String.Empty && File.Exists(ExistingImageFile) && 
                    Image == null && Name != null)
                {
                    configurationStatusInfoList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                            Name, Resources.INVALID_IMAGE, this));
                }
            }

            AddRangeConfigurationStatusInfo(configurationStatusInfoList);
        }
       
        /// <summary>
        /// Gets the comparison operator string
        /// </summary>
        public override string ComparisonOperatorString
        {
            get
            {
                // Unlisted operator values give an empty string, so CalculationInstruction then
                // has an empty operator part.
                switch (ComparisonOperator)
                {
                    case ComparisonOperator.Less:
                        return "<";
                    case ComparisonOperator.LessOrEqual:
                        return "<=";
                    case ComparisonOperator.Equal:
                        return "=";
                    case ComparisonOperator.Unequal:
                        return "!=";
                    case ComparisonOperator.LargerOrEqual:
                        return ">=";
                    case ComparisonOperator.Larger:
                        return ">";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the compare operator as a string
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override string GetComparisonOperatorString(int direction)
        {
            // The direction is ignored; the same symbol is returned for any value.
            return ComparisonOperatorString;
        }

        /// <summary>
        /// Get valid macrocommands. -- overrides
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The first call builds the dictionary, and later calls from any instance return
                // that same shared dictionary.
                if (!commandListInited)
                {
                    // create list with base class commands first
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_COMPARISON_OPERATOR, "ComparisonOperator");
                    commands.Add(PARAMETER_COMPARISON_VALUE, "ComparisonValue");
                    // The flag-set key has an empty name, while each single flag has its own name.
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_PLACES, "");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_TO_WINDOW, "OutputToMessageWindow");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_TO_CHANNEL, "OutputToOutputChannel");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_TO_POPUPWINDOW, "OutputToPopupWindow");
                    commands.Add(PARAMETER_MESSAGE_OUTPUT_TO_SCRIPT, "ExecuteProgramOrScript");
                    // The flag is set only after every Add has succeeded, so an exception during
                    // filling leads to a rebuild on the next access.
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// Evaluates the path to this node in the hierarchy tree
        /// with respect to the global object (Configuration)
        /// and return this path as VBScript command.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            // The result stays empty when there is no parent, when the recorder language is not
            // VBScript, or when the parent returns an empty path.
            string retval = String.Empty;
            if (this.Parent != null)
            {
                // The parent must implement ITraversable and IMacroRecording, otherwise these
                // casts throw.
                int i = ((ITraversable)this.Parent).GetChildIndex(this);
                // Only VBScript produces a path. Other languages return an empty string.
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        {
                            // The limit's path is appended to the parent's path. For example, a
                            // parent path P with this limit at child index 2 gives
                            // P.Limits.Item(2).
                            retval = ((IMacroRecording)this.Parent).HierarchieToScriptCode();
                            if (retval.Length > 0)
                            {
                                // limits in AC tree is hierarchy position [3]
                                retval = retval + ".Limits.Item(" + i + ")";
                            }
                        }
                        break;
                }
            }
            return retval;
        }
    }
}
