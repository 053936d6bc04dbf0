/*
 * Keeps a calculated channel whose value comes from a formula text stored as a named parameter.
 * The formula is parsed through the acquisition configuration. Each channel the parse reports is
 * subscribed to, so that renames, reference changes, deletions, global/local changes and activity
 * changes flow back into the formula. ParseFormula is the hub: the Formula setter, paste, load,
 * ReparseFormula and the channel-change handler all route through it. It rebuilds linkedChannels,
 * the error status and the invalid-variable registration with the configuration, while
 * cross-referencing, Optimize and unsubscription read the list it leaves behind.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using CALVETIX.IPEmotion.Acquisition.Base;
    using CALVETIX.IPEmotion.Acquisition.Model.Properties;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.GarleVia.Wrapper;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;

    public class ChannelFormula : ChannelCalculation, ITrigger, IChannelFormula
    {
        /// <summary>
        /// Set when a parse returns -2 and the formula is then registered with
        /// AddInvalidVariableFormula; cleared together with RemoveInvalidVariableFormula on the
        /// next parse returning -1, so registration and removal each happen once per invalid spell.
        /// </summary>
        private bool invalidVariable;
        /// <summary>
        /// Written by reference by ParseFormulaCheckConstant on every parse with a configuration;
        /// exposed through ResultIsConstant.
        /// </summary>
        private bool resultIsConstant;
        public const string PARAMETER_FORMULA = "formula";
        /// <summary>
        /// Key of an alternative formula text; when no configuration is attached, the Formula
        /// getter and paste prefer it over the "formula" key.
        /// </summary>
        public const string PARAMETER_VISIBLE_FORMULA = "visibelFormula";
        /// <summary>
        /// Channels whose NodeChanged event currently calls OnChannelChanged; ParseFormula adds
        /// every entry together with its subscription and unsubscribes every entry before clearing
        /// the list.
        /// </summary>
        private List<Channel> linkedChannels = new List<Channel>();
        /// <summary>
        /// Last error text posted to the status; new texts are posted only when they differ from
        /// it, and null means no error is currently shown.
        /// </summary>
        private string errorDescriptionLast;
        /// <summary>
        /// Built lazily once and then shared by every instance through KnownProperties.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;

        public ChannelFormula()
        {
        }

        public ChannelFormula(IDServer idServer) : base(idServer)
        {
        }

        ~ChannelFormula()
        {
            this.UnregisterEvents();
        }

        /// <summary>
        /// Relies on linkedChannels from the latest parse: every listed source channel this formula
        /// uses gets a cross reference to this node, carrying the formula text, before the base
        /// class adds its own references.
        /// </summary>
        public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
        {
            foreach (ChannelCrossReference reference in channelCrossReferenceList)
            {
                if (this.IsChannelIncluded(reference.SourceChannel))
                {
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Resources.FORMULA;
                    crossReference.Task = Resources.FORMULA;
                    crossReference.AdditionalInformation = this.Formula;
                    reference.AddCrossReference(crossReference);
                }
            }
            base.BuildChannelCrossReference(channelCrossReferenceList);
        }

        /// <summary>
        /// Returns null when Formula.xml is absent from the template path; the cast throws if the
        /// file holds a different node type.
        /// </summary>
        public static ChannelFormula CreateFromTemplate()
        {
            string fileName = ApplicationSettings.TemplatePath + @"Formula.xml";
            if (!File.Exists(fileName))
            {
                return null;
            }
            XmlModelReader reader = new XmlModelReader(fileName, AcquisitionConfiguration.ModelVersion);
            return (ChannelFormula) reader.Read(AcquisitionConfiguration.Factory);
        }

        /// <summary>
        /// Deletion goes through the parent FormulaConfiguration; under any other parent nothing is
        /// deleted.
        /// </summary>
        public override void EditDelete()
        {
            FormulaConfiguration parent = this.parent as FormulaConfiguration;
            if (parent != null)
            {
                parent.DeleteFormula(this);
            }
        }

        /// <summary>
        /// Two paste paths. A foreign IChannelFormula source has its display properties and formula
        /// copied one by one. A ChannelFormula source goes through the base paste and then copies
        /// its stored text. Exceptions in either path are traced and swallowed.
        /// </summary>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            IChannelFormula formula;
            IChannelFormula sourceFormula = sourceNode as IChannelFormula;
            if ((sourceFormula != null) && !(sourceFormula is ChannelFormula))
            {
                formula = sourceFormula;
                base.Name = formula.Name;
                base.Active = formula.Active;
                base.Comment = formula.Comment;
                base.PhysicalUnit = formula.PhysicalUnit;
                base.DigitsAfterDecimalPointString = formula.DigitsAfterDecimalPointString;
                base.DisplayMaxString = formula.DisplayMaxString;
                base.DisplayMinString = formula.DisplayMinString;
                try
                {
                    this.Formula = formula.Formula;
                    base.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                    // Because the Formula setter only parses when a configuration is attached,
                    // this explicit parse makes sure linkedChannels matches the pasted text.
                    this.ParseFormula(this.Formula, false);
                    return;
                }
                catch (Exception exception)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "CONFIGURATION", "Paste-Formula: Operation->Acquisition {0}: {1}", new object[] { base.Name, exception.ToString() });
                    return;
                }
            }
            base.EditPaste(sourceNode, insertIndex);
            ChannelFormula sourceChannelFormula = sourceNode as ChannelFormula;
            if (sourceChannelFormula == null)
            {
                return;
            }
            try
            {
                string formulaText;
                // The visible text wins over the raw formula, matching the Formula getter for
                // detached nodes.
                if (sourceChannelFormula.HasValue(PARAMETER_VISIBLE_FORMULA))
                {
                    formulaText = (string) sourceChannelFormula.GetValue(PARAMETER_VISIBLE_FORMULA, string.Empty);
                }
                else
                {
                    formulaText = (string) sourceChannelFormula.GetValue(PARAMETER_FORMULA, string.Empty);
                }
                // Stored directly instead of through the Formula setter, so the single parse below
                // is what links the referenced channels.
                base.SetOrAddRecordableValue(PARAMETER_FORMULA, formulaText);
                base.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                this.ParseFormula(formulaText, false);
            }
            catch (Exception exception)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "CONFIGURATION", "Paste-Formula {0}: {1}", new object[] { base.Name, exception.ToString() });
            }
        }

        /// <summary>
        /// Only an explicitly stored sample rate parameter counts, not an inherited one.
        /// </summary>
        public override bool HasOwnSampleRate()
        {
            return base.HasValue(ChannelCalculation.PARAMETER_SAMPLE_RATE);
        }

        public bool IsChannelIncluded(Channel channel)
        {
            return this.linkedChannels.Contains(channel);
        }

        public override bool IsReadOnlyMember(string fieldName)
        {
            return false;
        }

        /// <summary>
        /// Adopts the highest sample rate among linked channels. For example, channels at 100 and
        /// 1000 give 1000. With no linked channels the maximum stays 0.0, which replaces any
        /// different current rate.
        /// </summary>
        public override void Optimize()
        {
            double maxSampleRate = 0.0;
            foreach (Channel channel in this.linkedChannels)
            {
                maxSampleRate = Math.Max(maxSampleRate, (double) channel.SampleRateValue);
            }
            if (maxSampleRate != this.SampleRateValue)
            {
                base.AddStatusInformation(string.Format("Opt: Sample rate adapted", new object[0]));
                this.SampleRateValue = maxSampleRate;
            }
        }

        /// <summary>
        /// Only the first matching flag in this order is handled. Name and reference changes
        /// rewrite the formula through the Formula setter, which reparses it. The other handled
        /// flags reparse the stored text so that links and inactive-channel messages are rebuilt.
        /// </summary>
        private void OnChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
            {
                // e.InfoObject supplies the old name and the sender the new one. For example,
                // renaming Speed to Velocity turns "Speed"*2 into "Velocity"*2. The replacement is
                // plain text, so every quoted occurrence of the old name changes.
                string oldValue = '"' + e.InfoObject.ToString() + '"';
                string newValue = '"' + sender.ToString() + '"';
                string newFormula = this.Formula.Replace(oldValue, newValue);
                this.Formula = newFormula;
            }
            else if ((e.ExecutedActions & ConfigurationActions.ReferenceChanged) == ConfigurationActions.ReferenceChanged)
            {
                string oldReference = '"' + e.InfoObject.ToString() + '"';
                // The sender must be a Channel here, since its Reference property supplies the new
                // quoted text.
                string newReference = '"' + ((Channel) sender).Reference + '"';
                string newReferenceFormula = this.Formula.Replace(oldReference, newReference);
                this.Formula = newReferenceFormula;
            }
            else if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted)
            {
                this.ParseFormula((string) base.GetValue(PARAMETER_FORMULA), false);
            }
            else if ((e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
            {
                this.ParseFormula((string) base.GetValue(PARAMETER_FORMULA), false);
            }
            else if ((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged)
            {
                this.ParseFormula((string) base.GetValue(PARAMETER_FORMULA), false);
            }
        }

        /// <summary>
        /// Rebuilds linkedChannels and the status from scratch on every call. Result -1 links the
        /// returned channel ids and reports inactive ones. Result -2 resolves quoted names one by
        /// one. Any other result only posts the parser's message, unless rejectOnError asks for an
        /// exception.
        /// </summary>
        private void ParseFormula(string formula, bool rejectOnError)
        {
            // Unsubscribing before clearing keeps a channel from calling the handler twice after
            // the list is rebuilt.
            foreach (Channel channel in this.linkedChannels)
            {
                channel.NodeChanged -= new AcquisitionNodeChangedEventHandler(this.OnChannelChanged);
            }
            this.linkedChannels.Clear();
            string erroneousParameter = string.Empty;
            // Starts equal to the buffer length and, after the call, bounds the loop over the
            // returned ids.
            ushort referencedChannelsCount = 100;
            int[] referencedChannelIds = new int[referencedChannelsCount];
            AcquisitionConfiguration configuration = base.Configuration;
            if (configuration != null)
            {
                // Passing the first element by reference lets the callee fill the id array
                // starting at index 0.
                int parseResult = configuration.ParseFormulaCheckConstant(formula, ref erroneousParameter, ref referencedChannelsCount, ref referencedChannelIds[0], ref this.resultIsConstant);
                if (parseResult == -1)
                {
                    // Reset to null so that a message exists afterwards only if an inactive
                    // channel is found.
                    erroneousParameter = null;
                    Dictionary<string, string> dictionary = new Dictionary<string, string>();
                    for (ushort i = 0; i < referencedChannelsCount; i = (ushort) (i + 1))
                    {
                        Channel channelById = configuration.GetChannelById(referencedChannelIds[i]);
                        if (channelById != null)
                        {
                            channelById.NodeChanged += new AcquisitionNodeChangedEventHandler(OnChannelChanged);
                            this.linkedChannels.Add(channelById);
                            // Builds one message listing each inactive channel once. Inactive
                            // channels A, A and B give the resource text followed by ("A", "B")
                            // after the closing parenthesis is added below.
                            if (!channelById.Active)
                            {
                                if (dictionary.Count <= 0)
                                {
                                    erroneousParameter = CALVETIX.GarleVia.Wrapper.Properties.Resources.FORMULA_WITH_INACTIVE_VARIABLE;
                                    erroneousParameter = erroneousParameter + $"(\"{channelById.Name}\"";
                                    dictionary.Add(channelById.Name, channelById.Name);
                                }
                                else if (!dictionary.ContainsKey(channelById.Name))
                                {
                                    erroneousParameter = erroneousParameter + $", \"{channelById.Name}\"";
                                    dictionary.Add(channelById.Name, channelById.Name);
                                }
                            }
                        }
                    }
                    if (erroneousParameter != null)
                    {
                        erroneousParameter = erroneousParameter + ")";
                        // Re-posting happens only when the text changed, so an unchanged error
                        // does not raise a new status update.
                        if (string.Compare(this.errorDescriptionLast, erroneousParameter) != 0)
                        {
                            this.SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, base.Name, erroneousParameter, this));
                            this.errorDescriptionLast = erroneousParameter;
                        }
                    }
                    else if (this.errorDescriptionLast != null)
                    {
                        this.SetConfigurationStatusInfo(null);
                        this.errorDescriptionLast = null;
                    }
                    // Leaving the invalid state: the configuration registration is undone and the
                    // now-valid text is stored.
                    if (this.invalidVariable)
                    {
                        this.invalidVariable = false;
                        configuration.RemoveInvalidVariableFormula(this);
                        base.SetOrAddValue(PARAMETER_FORMULA, formula);
                    }
                }
                else
                {
                    // Non-negative results throw only when rejectOnError is set: below 0xffff the
                    // code is passed along with the message, exactly 0xffff throws with the
                    // message alone, and larger values throw nothing.
                    if (rejectOnError && (parseResult >= 0))
                    {
                        if (parseResult < 0xffff)
                        {
                            throw new ParameterValueInvalidException(erroneousParameter, parseResult);
                        }
                        if (parseResult == 0xffff)
                        {
                            throw new ParameterValueInvalidException(erroneousParameter);
                        }
                    }
                    else if ((parseResult == -2) && !this.invalidVariable)
                    {
                        this.invalidVariable = true;
                        configuration.AddInvalidVariableFormula(this);
                    }
                    // Scans the text pair by pair for quoted names. A name that resolves to a
                    // numeric channel is linked and subscribed; any other name is appended once to
                    // the parser's message. For "A"+"X" with only A resolvable, the message gains
                    // ("X").
                    if (parseResult == -2)
                    {
                        int index = 0;
                        int nameStart;
                        Dictionary<string, string> unresolvedNames = new Dictionary<string, string>();
                        do
                        {
                            // Adding 1 turns the opening quote's position into the name's start
                            // and turns a missing quote (-1) into 0.
                            nameStart = formula.IndexOf('"', index) + 1;
                            // When no further quote exists, IndexOf returns -1 and nameStart
                            // becomes 0, which ends the loop.
                            if (nameStart == 0)
                            {
                                break;
                            }
                            index = formula.IndexOf('"', nameStart);
                            // A quote without a closing one starts no name and ends the scan.
                            if (index < 0)
                            {
                                break;
                            }
                            // Two adjacent quotes yield an empty name, which is looked up like any
                            // other.
                            string key = (index > nameStart) ? formula.Substring(nameStart, index - nameStart) : string.Empty;
                            Channel channelByIdAndName = configuration.GetChannelByIdAndName(-1, key, null);
                            if ((channelByIdAndName != null) && channelByIdAndName.IsNumber())
                            {
                                channelByIdAndName.NodeChanged += new AcquisitionNodeChangedEventHandler(OnChannelChanged);
                                this.linkedChannels.Add(channelByIdAndName);
                            }
                            else if (unresolvedNames.Count <= 0)
                            {
                                erroneousParameter = erroneousParameter + $" (\"{key}\"";
                                unresolvedNames.Add(key, key);
                            }
                            else if (!unresolvedNames.ContainsKey(key))
                            {
                                erroneousParameter = erroneousParameter + $", \"{key}\"";
                                unresolvedNames.Add(key, key);
                            }
                            // Steps past the closing quote so the next search finds the following
                            // opening quote.
                            index++;
                        }
                        while (nameStart != -1);
                        if (unresolvedNames.Count > 0)
                        {
                            erroneousParameter = erroneousParameter + ")";
                        }
                    }
                    // Every failure result posts its message, again only when it differs from the
                    // last one posted.
                    if (string.Compare(this.errorDescriptionLast, erroneousParameter) != 0)
                    {
                        this.SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, base.Name, erroneousParameter, this));
                        this.errorDescriptionLast = erroneousParameter;
                    }
                }
            }
        }

        /// <summary>
        /// Public entry for re-resolving the current text after outside changes, without modifying
        /// it.
        /// </summary>
        public void ReparseFormula()
        {
            this.ParseFormula(this.Formula, false);
        }

        /// <summary>
        /// Parsing before the base initialisation gives linkedChannels and the status their values
        /// right after loading.
        /// </summary>
        public override void InitAfterLoad()
        {
            this.ParseFormula((string) base.GetValue(PARAMETER_FORMULA), false);
            base.InitAfterLoad();
        }

        /// <summary>
        /// Leaves linkedChannels null, so IsChannelIncluded, Optimize, BuildChannelCrossReference
        /// and ParseFormula must not run on this instance afterwards.
        /// </summary>
        public void UnregisterEvents()
        {
            if (this.linkedChannels != null)
            {
                foreach (Channel channel in this.linkedChannels)
                {
                    channel.NodeChanged -= new AcquisitionNodeChangedEventHandler(this.OnChannelChanged);
                }
                this.linkedChannels = null;
            }
        }

        public override AcquisitionNodeGroups AcquisitionNodeGroup =>
            AcquisitionNodeGroups.Calculation;

        public override AcquisitionNodeType AcquisitionNodeType =>
            AcquisitionNodeType.NODE_TYPE_CHANNEL_FORMULA;

        public override bool CanDelete() => 
            true;

        public override string CalculationInstruction
        {
            get => 
                this.Formula;
            set => 
                this.Formula = value;
        }

        /// <summary>
        /// Always FLOAT64; assignments are ignored.
        /// </summary>
        public override DataType DataType
        {
            get => 
                CALVETIX.Shared.Types.DataType.FLOAT64;
            set
            {
            }
        }

        public override string DefaultName =>
            Resources.FORMULA;

        /// <summary>
        /// With a configuration the raw "formula" value is returned as stored. Without one, the
        /// visible text is preferred, and a missing value falls back to an empty string.
        /// </summary>
        public string Formula
        {
            get
            {
                if (this.Configuration != null)
                {
                    return (string) base.GetValue(PARAMETER_FORMULA);
                }
                if (base.HasValue(PARAMETER_VISIBLE_FORMULA))
                {
                    return (string) base.GetValue(PARAMETER_VISIBLE_FORMULA, string.Empty);
                }
                return (string) base.GetValue(PARAMETER_FORMULA, string.Empty);
            }
            set
            {
                // Assigning the current text does nothing: no parse, no recording and no change
                // event.
                if (value != this.Formula)
                {
                    if (this.Configuration != null)
                    {
                        // Parsing before storing means links and status already match the new text
                        // when the change event fires.
                        this.ParseFormula(value, false);
                    }
                    base.SetOrAddValue(PARAMETER_FORMULA, value);
                    if (ScriptRecorder.RecorderActive)
                    {
                        // Line breaks are removed so the recorded script statement stays on one
                        // line.
                        base.RecordSetValue(PARAMETER_FORMULA, value.Replace("\r\n", ""));
                    }
                    base.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        /// <summary>
        /// Starts from the base class properties, blanks the inherited channel parameters that a
        /// formula does not use, and adds "formula". The result is computed on first access and
        /// reused by all instances.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands[PARAMETER_CYCLIC] = string.Empty;
                    commands[PARAMETER_DATA_TYPE] = string.Empty;
                    commands[PARAMETER_BINARY_MIN] = string.Empty;
                    commands[PARAMETER_BINARY_MAX] = string.Empty;
                    commands[PARAMETER_SENSOR_MIN] = string.Empty;
                    commands[PARAMETER_SENSOR_MAX] = string.Empty;
                    commands[PARAMETER_SENSOR_UNIT] = string.Empty;
                    commands[PARAMETER_SENSOR_MODE] = string.Empty;
                    commands[PARAMETER_PHYSICAL_MIN] = string.Empty;
                    commands[PARAMETER_PHYSICAL_MAX] = string.Empty;
                    commands[PARAMETER_NO_VALUE_VALUE] = string.Empty;
                    commands[PARAMETER_DATA_SIZE_MAX] = string.Empty;
                    commands[PARAMETER_NO_VALUE_VALUE] = string.Empty;
                    commands[PARAMETER_DATA_DIRECTION] = string.Empty;
                    commands[PARAMETER_MEASURE_POINT] = string.Empty;
                    commands[PARAMETER_MEASURE_POINT_GROUP] = string.Empty;
                    commands.Add(PARAMETER_FORMULA, "Formula");
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// Reflects the latest parse only; before any parse with a configuration it is false.
        /// </summary>
        public bool ResultIsConstant =>
            this.resultIsConstant;

        public override Bitmap Symbol =>
            Resources.Formula16;

        [ToBeDone("AB", "AB", "Implementation fehlt evtl. noch!")]
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }

        public override GroupType GetGroup() => 
            GroupType.Formula;

        /// <summary>
        /// Yields a path only for VBScript recording when the parent is present and produces a
        /// non-empty path itself. For example, a parent path P and child index 3 give
        /// P.Formulas.Item(3); every other case gives an empty string.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string code = string.Empty;
            IParamObject parent = base.Parent;
            if (parent == null)
            {
                return code;
            }
            int index = parent.GetChildIndex(this);
            if (ScriptRecorder.Language != ScriptLanguage.VBScript)
            {
                return code;
            }
            code = ((IMacroRecording) parent).HierarchieToScriptCode();
            if (code.Length <= 0)
            {
                return code;
            }
            return (code + ".Formulas.Item(" + index + ")");
        }

        public static uint GetAvailableConstantTypeCount() => 
            FormulaWorkspace.GetAvailableConstantTypeCount();

        /// <summary>
        /// isOperand is derived from the name alone: it is true when the name contains an opening
        /// parenthesis.
        /// </summary>
        public static void GetAvailableConstantTypeInfo(uint index, ref string name, ref string description, ref bool isOperand)
        {
            FormulaWorkspace.GetAvailableConstantTypeInfo(index, ref name, ref description);
            isOperand = name.Contains("(");
        }

        public static uint GetAvailableOperatorTypeCount() => 
            FormulaWorkspace.GetAvailableOperatorTypeCount();

        public static void GetAvailableOperatorTypeInfo(uint index, ref string name, ref string description)
        {
            FormulaWorkspace.GetAvailableOperatorTypeInfo(index, ref name, ref description);
        }

        /// <summary>
        /// Combines the converted parameter code with this node's path. A statement starting with
        /// SetParameterValue(" is prefixed with Call, giving for example Call
        /// P.Formulas.Item(3).SetParameterValue("…". Empty conversion, an empty path or a
        /// non-VBScript language all yield an empty string.
        /// </summary>
        public override string RecordSetParameter(string key, object obj)
        {
            string str = base.ConvertParameterToScriptCode(key, obj);
            if (str.Length < 1)
            {
                return string.Empty;
            }
            string hierarchy = this.HierarchieToScriptCode();
            if (hierarchy.Length < 1)
            {
                return string.Empty;
            }
            if (ScriptRecorder.Language == ScriptLanguage.VBScript)
            {
                str = (!str.StartsWith(@"SetParameterValue(""") ? "" : "Call ") + hierarchy + "." + str;
                return str;
            }
            return string.Empty;
        }

        /// <summary>
        /// Clears other selections in the acquisition tree and channel grid, then selects the
        /// formula group and this node and signals a status change. Returns 2 in that case and -1
        /// when no configuration is attached.
        /// </summary>
        public override int SelectNode()
        {
            if (base.Configuration == null)
            {
                return -1;
            }
            base.Configuration.UnselectInAcquisitionTree();
            base.Configuration.CalculationConfiguration.UnselectInChannelGrid();
            base.Configuration.CalculationConfiguration.FormulaConfiguration.Selected = true;
            this.Selected = true;
            base.FireNodeChange(ConfigurationActions.StatusChanged);
            return 2;
        }

        /// <summary>
        /// The explicit interface member forwards to the inherited status.
        /// </summary>
        CALVETIX.Shared.Base.ErrorHandling.ConfigurationStatus ITrigger.ConfigurationStatus =>
            base.ConfigurationStatus;

        /// <summary>
        /// Value of the formula when its result is a constant number; NaN while it has no such value.
        /// </summary>
        public double GetActualValueAsDouble()
        {
            double value;
            // The text is parsed with the invariant culture, so "2.5" gives 2.5. A constant result
            // whose text is not a plain number still gives NaN.
            if (ResultIsConstant && double.TryParse(Formula, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
                return value;
            return double.NaN;
        }
    }
}
