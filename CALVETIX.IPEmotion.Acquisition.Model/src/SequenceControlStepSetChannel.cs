/*
 * Writes one value to an output channel as a step of a sequence, either as fixed bytes in Value
 * mode or through a child ChannelFormula in Formula mode. The stored OutputChannelId parameter is
 * the persistent link, while the outputChannel field caches the resolved channel and carries a
 * NodeChanged subscription, so deletion, renaming and status changes of that channel re-run
 * SetStatus. InitId, the OutputChannelId setter, EditPaste and ResolveBrokenLink refresh the cache
 * and the subscription together, and UnRegisterEvents releases them. Most setters store a
 * parameter, record a script command, re-run SetStatus and fire ConfiguredRtInit, turning the
 * script recorder off around inner changes so that only one command is recorded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Repräsentiert den Schritt SetChannel einer Profilsequenz oder einer Schaltsequenz.
    /// </summary>
    public class SequenceControlStepSetChannel : SequenceControlStep
    {
        /// <summary>
        /// Bezeichnung des Parameters <see cref="OutputChannel"/>
        /// </summary>
        public const string PARAMETER_OUTPUT_CHANNEL = "outputChannel";
        /// <summary>
        /// Parameter key that stores the channel name next to its ID; EditPaste reads it to find
        /// the channel by ID and name, and a rename keeps it current. It is not listed in
        /// KnownProperties.
        /// </summary>
        public const string PARAMETER_OUTPUT_CHANNEL_NAME = "outputChannelName";
        /// <summary>
        /// Bezeichnung des Parameters <see cref="OutputValue"/>
        /// </summary>
        public const string PARAMETER_OUTPUT_VALUE = "outputValue";
        /// <summary>
        /// Bezeichnung des Parameter ChannelOutputMode
        /// </summary>
        public const string PARAMETER_OUTPUT_MODE = "outputMode";
        /// <summary>
        /// Bezeichnung des Parameter OutputChannelFormula
        /// </summary>
        public const string PARAMETER_OUTPUT_FORMULA_VALUE = "outputFormulaValue";

        /// <summary>
        /// Output-Kanal dieses Schritts.
        /// </summary>
        protected Channel outputChannel;
        /// <summary>
        /// Holds the text of the output value while the channel is being changed; the
        /// OutputValueString getter returns it before it converts any bytes, so it is cleared
        /// whenever new bytes are stored.
        /// </summary>
        private string preliminaryOutputValueString = string.Empty;

        /// <summary>
        /// Mögliche Befehle
        /// </summary>
        static Dictionary<string, string> commands;

        /// <summary>
        /// Bestimmt ob die Befehlsliste bereits initialisiert ist.
        /// </summary>
        static bool commandListInited = false;

        /// <summary>
        /// Gibt den Output-Kanal dieses Schritts an.
        /// </summary>
        public Channel OutputChannel
        {
            // Lazily resolves the channel from the stored ID, but only caches it: the NodeChanged
            // subscription is made in InitId, the OutputChannelId setter and EditPaste.
            get
            {
                if(outputChannel == null && Configuration != null)
                {
                    outputChannel = Configuration.GetChannelById(OutputChannelId);
                }

                return outputChannel;
            }
            // Has no effect without a Configuration, when clearing an already empty link, or when
            // the channel ID is unchanged.
            set
            {
                if(Configuration == null)
                {
                    return;
                }

                if(value == null && OutputChannelId == 0)
                {
                    return;
                }

                if(value != null && OutputChannelId == value.ID)
                {
                    return;
                }

                // Captured before the ID changes, because OutputValueString reads the cached
                // channel, which the OutputChannelId setter replaces.
                preliminaryOutputValueString = OutputValueString;
                if(value == null)
                {
                    OutputChannelId = 0;
                }
                else
                {
                    // Only output channels are accepted, and in Formula mode only numeric ones;
                    // these throws come before the ID is stored.
                    if(!value.Output)
                    {
                        throw new ParameterValueInvalidException(Resources.CHANNEL_NOT_TYPE_OUTPUT);
                    }

                    if(ChannelOutputMode == StepSetChannelOutputMode.Formula && !value.IsNumber())
                    {
                        throw new ParameterValueInvalidException(Resources.CHANNEL_NOT_TYPE_NUMBER);
                    }

                    bool outputNumber = outputChannel != null && outputChannel.IsNumber();
                    OutputChannelId = value.ID;
                    // The captured text is checked against the new channel. Example: old numeric
                    // channel with "12.5" and a new channel that accepts it gives new bytes
                    // converted from "12.5"; a non-numeric old channel clears the bytes instead.
                    if(ChannelOutputMode == StepSetChannelOutputMode.Value)
                    {
                        var statusInfo = CheckOutputValueString(preliminaryOutputValueString);
                        if(statusInfo == null)
                        {
                            OutputValueString = outputNumber ? preliminaryOutputValueString : string.Empty;
                            preliminaryOutputValueString = string.Empty;
                        }
                        else
                        {
                            // On a rejected value the bytes stay as they are and the captured text
                            // is kept, so OutputValueString shows the rejected text next to a
                            // status warning.
                            AddConfigurationStatusInfo(statusInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gibt den auszugebenden Wert an
        /// </summary>
        public byte[] OutputValue
        {
            // Raw bytes as stored in the parameter list; null when the parameter was never set or
            // was cleared.
            get
            {
                if(HasValue(PARAMETER_OUTPUT_VALUE))
                {
                    return (byte[])GetValue(PARAMETER_OUTPUT_VALUE);
                }

                return null;
            }
            set
            {
                // Array comparison by reference: only the same array instance is skipped, and a
                // new array with equal content is still stored.
                if(OutputValue == value)
                {
                    return;
                }

                if(value != null && outputChannel != null)
                {
                    // The length is checked against the cached channel only; with no resolved
                    // channel, bytes of any length are stored.
                    if(value.Length > outputChannel.DataSize)
                    {
                        throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
                    }
                }

                SetOrAddRecordableValue(PARAMETER_OUTPUT_VALUE, value);
                // Clears the preliminary text so that the getter converts the newly stored bytes.
                preliminaryOutputValueString = string.Empty;
                SetStatus();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gibt die historische Formel auszugebenden Wert an
        /// </summary>
        public string OutputFormulaValue
        {
            // Reads the formula text of the child ChannelFormula; empty when there is no such
            // child.
            get
            {
                if(OutputChannelFormula == null)
                {
                    return string.Empty;
                }

                return OutputChannelFormula.Formula;
            }
            set
            {
                SetOutputFormulaValue(value);
            }
        }

        /// <summary>
        /// Reines Formelfeld setzen (ohne Prüfung, ob der Output-Channel Formeln akzeptiert.
        /// </summary>
        /// <param name="formula">formel</param>
        /// <param name="throwException">Parameter gibt an ob eine Exception geworfen werden soll (für GUI)<br/>
        /// oder ob die Exception in das Ungültigkeitsflag zurückgegeben werden soll (z.B. für Signalmodelle).</param>
        public void SetOutputFormulaValue(string formula, bool throwException = true)
        {
            // Writing the current formula again does nothing, and nothing is recorded.
            if(formula == OutputFormulaValue)
            {
                return;
            }

            if(ChannelOutputMode == StepSetChannelOutputMode.Formula)
            {
                if(OutputChannel != null && !OutputChannel.IsNumber())
                {
                    // With throwException false, the formula is still stored and SetStatus reports
                    // the non-numeric channel as a warning.
                    if(throwException)
                    {
                        throw new ParameterValueInvalidException(Resources.CHANNEL_NOT_TYPE_NUMBER);
                    }
                }
            }
            // The recorder is off while the child formula changes, so that its own change is not
            // recorded; the step then records one command under its own key. The finally block
            // restores the previous recorder state even when the formula throws.
            var orgRecorderActive = ScriptRecorder.RecorderActive;
            try
            {
                // Recorder deaktivieren, macht die Formel vom Kanal
                ScriptRecorder.RecorderActive = false;
                OutputChannelFormula.Formula = formula;
            }
            finally
            {
                ScriptRecorder.RecorderActive = orgRecorderActive;
            }
            RecordSetValue(PARAMETER_OUTPUT_FORMULA_VALUE, formula);
            SetStatus();
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

        /// <summary>
        /// Gibt die Art der Ausgabe des Schritts an.  
        /// </summary>
        public StepSetChannelOutputMode ChannelOutputMode
        {
            get
            {
                // Stored as an int; an unset parameter reads as Value mode.
                return (StepSetChannelOutputMode)GetValue(PARAMETER_OUTPUT_MODE, (int)StepSetChannelOutputMode.Value);
            }
            set
            {
                if(value == ChannelOutputMode)
                {
                    return;
                }
                // Recorded while the recorder is still active; the later steps run with it off, so
                // switching the formula Active flag is not recorded as a separate command.
                SetOrAddRecordableValue(PARAMETER_OUTPUT_MODE, (int)value);
                var orgRecorderActive = ScriptRecorder.RecorderActive;
                try
                {
                    // Recorder deaktivieren, macht die Formel vom Kanal
                    ScriptRecorder.RecorderActive = false;
                    SetStatus();
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                    // The child formula is active only in Formula mode, which keeps it in step
                    // with the mode.
                    OutputChannelFormula.Active = (ChannelOutputMode == StepSetChannelOutputMode.Formula);
                }
                finally
                {
                    ScriptRecorder.RecorderActive = orgRecorderActive;
                }
            }
        }

        /// <summary>
        /// Gibt die ID des Output-Kanals dieses Schritts an.
        /// </summary>
        public int OutputChannelId
        {
            get
            {
                // Zero means that no channel is linked.
                return (int)GetValue(PARAMETER_OUTPUT_CHANNEL, 0);
            }
            set
            {
                if(value == OutputChannelId)
                {
                    return;
                }

                var orgRecorderActive = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    SetOrAddValue(PARAMETER_OUTPUT_CHANNEL, value);

                    if(Configuration != null)
                    {
                        // Detaches from the old channel before the cache is replaced, so a channel
                        // that is no longer linked does not call this step back.
                        if(outputChannel != null)
                        {
                            outputChannel.NodeChanged -= OnOutputChannelChanged;
                        }

                        outputChannel = Configuration.GetChannelById(OutputChannelId);

                        if(outputChannel != null)
                        {
                            outputChannel.NodeChanged += OnOutputChannelChanged;
                            // Stores the name next to the ID so that EditPaste can later match the
                            // channel by both.
                            SetOrAddValue(PARAMETER_OUTPUT_CHANNEL_NAME, outputChannel.Name);
                        }

                        SetStatus();
                    }

                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                    // The recorder is restored before recording, so the change is recorded with
                    // the resolved channel object. Example: ID 5 to 7 unsubscribes channel 5,
                    // resolves and subscribes channel 7, stores its name, updates the status,
                    // fires the change and records channel 7.
                    ScriptRecorder.RecorderActive = orgRecorderActive;
                    RecordSetValue(PARAMETER_OUTPUT_CHANNEL, outputChannel);
                }
                finally
                {
                    ScriptRecorder.RecorderActive = orgRecorderActive;
                }
            }
        }

        /// <summary>
        /// Initialisiert die Knoten-ID.
        /// </summary>
        /// <param name="idServer">Server, der die ID generiert.</param>
        public override void InitId(IDServer idServer)
        {
            // After the base assigns IDs, subscribes to formula changes and re-resolves the
            // channel from the stored ID together with its subscription.
            base.InitId(idServer);

            if(Configuration != null)
            {
                if(OutputChannelFormula != null)
                {
                    OutputChannelFormula.NodeChanged += OutputChannelFormula_NodeChanged;
                }

                if(outputChannel != null)
                {
                    outputChannel.NodeChanged -= OnOutputChannelChanged;
                }

                outputChannel = Configuration.GetChannelById(OutputChannelId);

                if(outputChannel != null)
                {
                    outputChannel.NodeChanged += OnOutputChannelChanged;
                }

                SetStatus();
            }
        }

        /// <summary>
        /// Fügt einen Konfigurationsknoten als Unterobjekt in den aktuellen Knoten ein.
        /// </summary>
        /// <param name="sourceNode">Einzufügender Knoten</param>
        /// <param name="insertIndex">einzufügende Einfügeposition</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // A different step type is copied by PasteDifferentSteps, which skips the general step
            // data; a SetChannel source is copied by the base and then linked again.
            var step = sourceNode as SequenceControlStep;

            if(step != null)
            {
                // Unterschiedliche Schritte kopiert:
                // Aufruf SequenceControlStep.EditPast() generiert einen Parameter mit den allgemeinen Informationen des Schrittes,
                // CopyToSetChannel überspringt diese Information (Ausnahme: SetChannel => SetChannel)
                if(step.StepType != StepType.SetChannel)
                {
                    PasteDifferentSteps(sourceNode, step);
                }
                else
                {
                    base.EditPaste(sourceNode, insertIndex);

                    // Without a resolved channel, the copied ID and name are dropped, so the step
                    // does not point at a channel by an unresolved ID.
                    if(outputChannel == null)
                    {
                        RemoveValue(PARAMETER_OUTPUT_CHANNEL);
                        RemoveValue(PARAMETER_OUTPUT_CHANNEL_NAME);
                    }

                    var copyfrom = sourceNode as SequenceControlStepSetChannel;

                    if(copyfrom != null)
                    {
                        var outputChannelNameValue = (string)copyfrom.GetValue(PARAMETER_OUTPUT_CHANNEL_NAME, string.Empty);

                        if(outputChannel != null)
                        {
                            outputChannel.NodeChanged -= OnOutputChannelChanged;
                        }

                        // The channel is looked up by the source step's ID and name in this step's
                        // configuration.
                        outputChannel = Configuration.GetChannelByIdAndName(copyfrom.OutputChannelId, outputChannelNameValue, null);

                        if(outputChannel != null)
                        {
                            outputChannel.NodeChanged += OnOutputChannelChanged;
                            // The bytes are saved and written back because the OutputChannel
                            // setter can replace them through OutputValueString; writing them back
                            // also checks their length against the new channel.
                            var outputValue = OutputValue;
                            OutputChannel = outputChannel;
                            OutputValue = outputValue;
                        }
                    }
                }
            }

            // Runs for every kind of pasted node, including ones that are not sequence steps.
            SetStatus();
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

        /// <summary>
        /// Überprüft den Status des Knotens und aller Unterknoten.
        /// </summary>
        public override void SetStatus()
        {
            // The base status comes first; then at most one of missing channel, inactive channel
            // or the mode checks applies, in that order.
            base.SetStatus();
            var statusInfos = new List<ConfigurationStatusInfo>();

            if(OutputChannel == null)
            {
                statusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.NO_OUTPUT_CHANNEL, this));
            }
            else if(!OutputChannel.Active)
            {
                statusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.OUTPUT_CHANNEL_INACTIVE, this));
            }
            else if(ChannelOutputMode == StepSetChannelOutputMode.Value)
            {
                // In Value mode, an invalid channel and a missing or unreadable value can both add
                // warnings.
                if(!OutputChannel.ValidWithoutWarning)
                {
                    statusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.OUTPUT_CHANNEL_INVALID, this));
                }

                if(OutputValue == null)
                {
                    statusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.OUTPUT_VALUE_NOT_DEFINED, this));
                }
                else
                {
                    double value;

                    // Only numeric channels are checked, with double.TryParse in the current
                    // culture; for example the text "abc" adds a warning.
                    if(OutputChannel.IsNumber() && !double.TryParse(OutputValueString, out value))
                    {
                        statusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, string.Format(Resources.INVALID_NUMERIC_VALUE, OutputValueString)));
                    }
                }
            }
            else if(ChannelOutputMode == StepSetChannelOutputMode.Formula)
            {
                if(!OutputChannel.IsNumber())
                {
                    statusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.CHANNEL_NOT_TYPE_NUMBER, this));
                }
                else if(string.IsNullOrEmpty(OutputChannelFormula.Formula))
                {
                    statusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.LIMIT_NO_COMPARISON_VALUE, this));
                }
                else if(!OutputChannelFormula.ValidWithoutWarning)
                {
                    statusInfos.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.LIMIT_INVALID_COMPARISON_VALUE, this));
                }
            }

            // All warnings of this step are added in one call after the checks.
            AddRangeConfigurationStatusInfo(statusInfos);
        }

        /// <summary>
        /// Returns a warning only when the channel rejects the text with
        /// ParameterValueInvalidException; null or empty text and any other exception return null,
        /// and the OutputChannel setter treats null as accepted.
        /// </summary>
        private ConfigurationStatusInfo CheckOutputValueString(string value)
        {
            // do not process NULL or EMPTY values
            if(string.IsNullOrEmpty(value))
            {
                return null;
            }

            try
            {
                OutputChannel.GetOutputValueFromString(value);
            }
            catch(ParameterValueInvalidException e)
            {
                return new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, e.Message, this);
            }
            // look for exceptions like FormatException, OverflowException, that has not been thrown by above method
            catch(Exception)
            {
                return null;
            }

            return null;
        }

        void OnOutputChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            // Deletion or a change between global and local breaks the link: the broken link is
            // recorded with the old ID before the ID is zeroed, so that ResolveBrokenLink can
            // restore it. Zeroing the ID through the setter also unsubscribes from the channel.
            if((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted ||
                (e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
            {
                AddBrokenLink(this, OutputChannelId, BrokenLinkControl.OutputChannel);
                OutputChannelId = 0;
                outputChannel = null;
                SetStatus();
            }
            else if((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged)
            {
                SetStatus();
            }
            else if((e.ExecutedActions & ConfigurationActions.StatusChanged) == ConfigurationActions.StatusChanged)
            {
                SetStatus();
            }
            else if((e.ExecutedActions & ConfigurationActions.PhysicalRangeChanged) == ConfigurationActions.PhysicalRangeChanged)
            {
                SetStatus();
            }
            else if((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
            {
                // The stored name is updated only when the renamed sender is the current output
                // channel.
                if((Channel)sender == OutputChannel)
                {
                    SetOrAddValue(PARAMETER_OUTPUT_CHANNEL_NAME, ((Channel)sender).Name);
                }

                SetStatus();
            }
        }

        /// <summary>
        /// Löst den angegebenen Knoten in der internen Datenstruktur auf.
        /// </summary>
        /// <remarks>
        /// Die Listenstruktur von verweisenden Knoten enthält ein zusätzliches Objekt,
        /// das im targetObject angegeben werden kann.
        /// </remarks>
        /// <param name="node">Knoten der aufgelöst werden soll.</param>
        /// <param name="extraInfo">Zusätzliche Information, die für den Auflösungsvorgang benötigt wird.</param>
        protected override void ResolveBrokenLink(IpeMotionNode node, object extraInfo)
        {
            // Only channels are accepted, and only for the OutputChannel marker that
            // OnOutputChannelChanged records; setting the ID through the setter subscribes again
            // and records the change.
            if(!(node is Channel))
            {
                return;
            }

            if((BrokenLinkControl)extraInfo == BrokenLinkControl.OutputChannel)
            {
                OutputChannelId = node.ID;
                outputChannel = node as Channel;
                SetStatus();
            }
        }

        /// <summary>
        /// Gibt den Namen des Output-Kanals dieses Schritts an.
        /// </summary>
        public string OutputChannelName
        {
            // Taken from the cached channel, not from the stored name parameter; empty while no
            // channel is resolved.
            get
            {
                if(outputChannel != null)
                {
                    return outputChannel.Name;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gibt den Ausgabewert auf Basis des Output-Kanals dieses Schritts in der aktuellen physikalischen Einheit an (wenn möglich).
        /// Setzt den Ausgabewert aus der angegebenen Zeichenkette (bezieht sich immer auf physikalische Einheit).
        /// </summary>
        public string OutputValueString
        {
            // Empty without a channel or bytes, or when the channel is not an output; pending
            // preliminary text takes priority over converting the bytes.
            get
            {
                if((outputChannel == null) || (OutputValue == null))
                {
                    return string.Empty;
                }

                if(!outputChannel.Output)
                {
                    return string.Empty;
                }

                if(!string.IsNullOrEmpty(preliminaryOutputValueString))
                {
                    return preliminaryOutputValueString;
                }

                try
                {
                    return outputChannel.GetStringFromOutputValue(OutputValue);
                }
                catch(ArgumentException)
                {
                    return string.Empty;
                }
            }
            // Empty text clears the bytes; other text needs a resolved channel, and any exception
            // from the conversion reaches the caller.
            set
            {
                if(string.IsNullOrEmpty(value))
                {
                    OutputValue = null;
                }
                else
                {
                    if(outputChannel == null)
                    {
                        throw new ParameterValueInvalidException(Resources.CHANNEL_DOES_NOT_EXIST);
                    }

                    OutputValue = outputChannel.GetOutputValueFromString(value);
                }
            }
        }

        /// <summary>
        /// Gibt den Ausgabewert auf Basis des Output-Kanals aus
        /// </summary>
        public double OutputValueDouble
        {
            get
            {
                if(OutputValue != null)
                {
                    return Convert.ToDouble(OutputValueString);
                }

                return 0.0;
            }
        }

        /// <summary>
        /// Abmelden der Events
        /// </summary>
        public override void UnRegisterEvents()
        {
            // Detaches the two handlers attached in InitId and the OutputChannelId setter.
            if(OutputChannelFormula != null)
            {
                OutputChannelFormula.NodeChanged -= OutputChannelFormula_NodeChanged;
            }
            if(outputChannel != null)
            {
                outputChannel.NodeChanged -= OnOutputChannelChanged;
            }
        }

        /// <summary>
        /// Ruft die Schritt-Beschreibung ab.
        /// </summary>
        public override string TaskDescription
        {
            // Example: channel "Valve1" in Value mode with value 1 gives "Valve1" -> "1", each
            // part in quotes; an unnamed or unresolved channel gives empty text.
            get
            {
                if(string.IsNullOrEmpty(OutputChannelName))
                {
                    return string.Empty;
                }
                if(ChannelOutputMode == StepSetChannelOutputMode.Formula)
                {
                    return string.Format("\"{0}\" -> \"{1}\"", OutputChannelName, OutputFormulaValue);
                }
                else if(ChannelOutputMode == StepSetChannelOutputMode.Value)
                {
                    return string.Format("\"{0}\" -> \"{1}\"", OutputChannelName, OutputValueString);
                }
                return string.Format("\"{0}\" -> \"{1}\"", OutputChannelName, OutputValueString);
            }
        }

        /// <summary>
        /// Ruft den Schritt-Wert ab oder legt diesen fest.
        /// </summary>
        /// <value>Schritt-Wert</value>
        public override string StepValue
        {
            // Reads and writes the formula in Formula mode and the value text in any other mode.
            get
            {
                if(ChannelOutputMode == StepSetChannelOutputMode.Formula)
                {
                    return OutputFormulaValue;
                }

                return OutputValueString;
            }
            set
            {
                StepSetChannelOutputMode mode = ChannelOutputMode;
                if(mode == StepSetChannelOutputMode.Formula)
                {
                    OutputFormulaValue = value;
                }
                else // default is StepChannelOutputMode.Value
                {
                    OutputValueString = value;
                }
            }
        }

        /// <summary>
        /// Ruft den Name des Schritttyps ab.
        /// </summary>
        /// <value>Schritttyp Name</value>
        public override string StepTypeName
        {
            get
            {
                return Resources.SEQUENCE_CONTROL_STEP_TYPE_SET_CHANNEL;
            }
        }

        /// <summary>
        /// Ruft den Schritttyp ab.
        /// </summary>
        /// <value>Schritttyp</value>
        public override StepType StepType
        {
            get
            {
                return StepType.SetChannel;
            }
        }

        /// <summary>
        /// Gibt die Channel-Formel an
        /// </summary>
        public ChannelFormula OutputChannelFormula
        {
            get
            {
                // First ChannelFormula child, or null when the step has none.
                return ChildList.OfType<ChannelFormula>().Select(parObj => parObj).FirstOrDefault();
            }
        }

        void OutputChannelFormula_NodeChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            // Any change of the formula can change the formula warnings in SetStatus.
            SetStatus();
        }

        /// <summary>
        /// Findet die referenzierenden Objekte im angegebenen Knoten.
        /// </summary>
        /// <param name="channelCrossReferenceList">Liste für referenzierende Objekte.</param>
        public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
        {
            // Adds an output cross reference for each entry whose source is this step's channel,
            // carrying the formula in Formula mode and the value text otherwise.
            foreach(var reference in channelCrossReferenceList)
            {
                if(OutputChannel == reference.SourceChannel)
                {
                    var crossReference = new CrossReference() { TargetNode = this };
                    crossReference.Type = Resources.SEQUENCE_CONTROL_STEP_SET_OUTPUT_CHANNEL;
                    crossReference.Task = Resources.OUTPUT;
                    var value = OutputValueString;

                    if(ChannelOutputMode == StepSetChannelOutputMode.Formula)
                    {
                        value = OutputFormulaValue;
                    }

                    crossReference.AdditionalInformation = value;
                    reference.AddCrossReference(crossReference);
                }
            }

            base.BuildChannelCrossReference(channelCrossReferenceList);
        }

        /// <summary>
        /// Fülle die Work-IDs
        /// </summary>
        public override void GetGlobalChannels(IList list)
        {
            // Collects visible channel children without the step's own formula, and asks every
            // child for its channels too.
            foreach(AcquisitionNode child in childList)
            {
                if(child is Channel && !(child is ChannelFormula) && child.IsVisible())
                {
                    list.Add(child as Channel);
                }
                child.GetGlobalChannels(list);
            }
        }

        /// <summary>
        /// Führt eventuell Patches durch nachdem der Knoten geladen wurde.
        /// </summary>
        /// <param name="versionNumber">Versionsnummer</param>
        protected override void PatchAfterLoad(int versionNumber)
        {
            // Only documents saved below version 262400 are patched, with a formula child built
            // from the template when the step has none.
            base.PatchAfterLoad(versionNumber);
            if(versionNumber >= 262400)
            {
                return;
            }

            if(OutputChannelFormula == null)
            {
                // create from Template
                var chanForm = ChannelFormula.CreateFromTemplate();
                // A new formula stays inactive in Value mode, matching what the ChannelOutputMode
                // setter keeps.
                if(ChannelOutputMode == StepSetChannelOutputMode.Value)
                {
                    chanForm.Active = false;
                }
                // Gets its ID from the document's ID server and is added without an undo entry, so
                // the patch is not part of the undo history.
                chanForm.InitId(documentIdServer);
                AddWithoutUndo(chanForm);
            }
        }

        /// <summary>
        /// Ruft die speziellen Script-Parameter ab.
        /// </summary>
        /// <value>Script-Parameter</value>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The static dictionary is built once for the class and shared by every instance:
                // base entries first, then the four step keys with their script names.
                if(!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_OUTPUT_CHANNEL, "OutputChannel");
                    commands.Add(PARAMETER_OUTPUT_VALUE, "OutputValue");
                    commands.Add(PARAMETER_OUTPUT_FORMULA_VALUE, "OutputValueFormula");
                    commands.Add(PARAMETER_OUTPUT_MODE, "ChannelOutputMode");
                    commandListInited = true;
                }

                return commands;
            }
        }


        /// <summary>
        /// Gib die Hierarchie bis zu diesem Objekt a
        /// </summary>
        /// <returns>Hierarchie</returns>
        public override string HierarchieToScriptCode()
        {
            // Empty when the base has no hierarchy; only VBScript gets an interface call.
            var hierarchie = base.HierarchieToScriptCode();
            if(hierarchie.Length < 1)
            {
                return string.Empty;
            }

            switch(ScriptRecorder.Language)
            {
                case ScriptLanguage.VBScript:
                    // A step whose grandparent is a ProfileGeneratorBase uses the profile
                    // generator interface; any other parent uses the sequence control interface.
                    if(Parent.Parent is ProfileGeneratorBase)
                    {
                        return hierarchie + ".GetInterface(\"IProfileGeneratorStepSetChannel\")";
                    }

                    return hierarchie + ".GetInterface(\"ISequenceControlStepSetChannel\")";
                default:
                    return string.Empty;
            }
        }
    }
}
