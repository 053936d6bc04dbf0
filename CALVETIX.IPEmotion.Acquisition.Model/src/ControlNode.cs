/*
 * An abstract base for control nodes that drive one numeric output channel, with a working
 * frequency, an optional end value and three formula triggers (start, stop and hold) kept as child
 * nodes. Its persisted settings live in the node's key/value parameter store, and the output
 * channel link is held twice: as a stored ID and name, and as the cached outputChannel field with
 * a NodeChanged subscription. The OutputChannelId and OutputChannelName setters, EditPaste,
 * ResolveBrokenLink and OnOutputChannelChanged keep those two forms in step. Most setters end by
 * firing a ConfiguredRtInit change and rebuilding status messages through SetStatusMessages, which
 * subclasses extend via UpdateStatusMessages. InitAfterLoad must run after loading to subscribe to
 * the output channel, and ResetEvents removes that subscription again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVETIX.IPEmotion.License;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.Shared.Base;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Basisklasse für alle speicherfähigen Regelungen.
    /// </summary>
    public abstract class ControlNode : AcquisitionNode
	{
		/// <summary>
		/// Obergrenze für Arbeitsfrequenz in Hz
		/// </summary>
		private const double maxWorkingFrequency = 1000.0;

		/// <summary>
		/// Schlüssel des Ausgabekanals.
		/// </summary>
		public const string PARAMETER_OUTPUT_CHANNEL = "outputChannel";

        public const string PARAMETER_OUTPUT_CHANNEL_NAME = "outputChannelName";

		/// <summary>
		/// Schlüssel des Endwertes.
		/// </summary>
		public const string PARAMETER_END_VALUE = "endValue";

		/// <summary>
		/// Schlüssel der Arbeitsfrequenz.
		/// </summary>
		public const string PARAMETER_WORKING_FREQUENCY = "workingFrequency";

		/// <summary>
		/// Schlüsselwert ob Endwert zu nutzen ist.
		/// </summary>
		public const string PARAMETER_END_VALUE_STATUS = "endValueStatus";

		/// <summary>
		/// Schlüssel zum Start via Trigger.
		/// </summary>
		protected const string COM_PARAMETER_USE_START_TRIGGER = "useStartTrigger";

		/// <summary>
		/// Schlüssel zum Stop via Trigger.
		/// </summary>
		protected const string COM_PARAMETER_USE_STOP_TRIGGER = "useStopTrigger";

		/// <summary>
		/// Schlüssel zum Halten via Trigger.
		/// </summary>
		protected const string COM_PARAMETER_USE_HOLD_TRIGGER = "useHoldTrigger";

		/// <summary>
		/// Schlüssel des StartTrigger Formeltexts.
		/// </summary>
		protected const string COM_PARAMETER_START_TRIGGER_FORMULA = "startTriggerFormula";

		/// <summary>
		/// Schlüssel des StopTrigger Formeltexts.
		/// </summary>
		protected const string COM_PARAMETER_STOP_TRIGGER_FORMULA = "stopTriggerFormula";

		/// <summary>
		/// Schlüssel des HoldTrigger Formeltexts.
		/// </summary>
		protected const string COM_PARAMETER_HOLD_TRIGGER_FORMULA = "holdTriggerFormula";

		/// <summary>
		/// Ausgangskanal (Zwischenspeicher).
		/// </summary>
		protected Channel outputChannel;

		/// <summary>
		/// Befehlssatz der bekannten Eigenschaften.
		/// </summary>
		private static Dictionary<string, string> commands;

		/// <summary>
		/// Freigabe des Starttriggers.
		/// </summary>
		public virtual bool UseTriggerStart
		{
			get
			{
				// TriggerStart throws when no start trigger child exists, so this getter needs
				// that child. It reports true only when the trigger is active.
				return (TriggerStart != null) && TriggerStart.Active;
			}
			set
			{
				// An unchanged value returns at once, so a no-op assignment fires no change event
				// and records nothing.
				if (value == UseTriggerStart) return;
				if (TriggerStart != null)
				{
					// Recording is switched off while the trigger and the change event are
					// updated, so their inner changes are not captured as separate script steps.
					// The finally block restores the caller's recorder state even if either call
					// throws.
					bool recorderActive = ScriptRecorder.RecorderActive;
					ScriptRecorder.RecorderActive = false;
					try
					{
						TriggerStart.Active = value;
						FireNodeChange(ConfigurationActions.ConfiguredRtInit);
					}
					finally
					{
						ScriptRecorder.RecorderActive = recorderActive;
					}
					// This runs after the recorder state is restored, so the single set-value for
					// this node's key is recorded under the caller's original setting.
					RecordSetValue(ControlNode.COM_PARAMETER_USE_START_TRIGGER, value);
				}
			}
		}

		/// <summary>
		/// Freigabe des Stoptriggers.
		/// </summary>
		public virtual bool UseTriggerStop
		{
			get
			{
				return (TriggerStop != null) && TriggerStop.Active;
			}
			set
			{
				// This follows the same pattern as UseTriggerStart: skip when unchanged, change
				// the trigger with recording off, then record one set-value under the stop key.
				if (value == UseTriggerStop) return;
				if (TriggerStop != null)
				{
					bool recorderActive = ScriptRecorder.RecorderActive;
					ScriptRecorder.RecorderActive = false;
					try
					{
						TriggerStop.Active = value;
						FireNodeChange(ConfigurationActions.ConfiguredRtInit);
					}
					finally
					{
						ScriptRecorder.RecorderActive = recorderActive;
					}
                    RecordSetValue(ControlNode.COM_PARAMETER_USE_STOP_TRIGGER, value);
				}
			}
		}

		/// <summary>
		/// Einfrierungstrigger Freigabe.
		/// </summary>
		public virtual bool UseTriggerHold
		{
			get
			{
				return (TriggerHold != null) && TriggerHold.Active;
			}
			set
			{
				// This follows the same pattern as UseTriggerStart, using the hold trigger child
				// and the hold key.
				if (value == UseTriggerHold) return;
				if (TriggerHold != null)
				{
					bool recorderActive = ScriptRecorder.RecorderActive;
					ScriptRecorder.RecorderActive = false;
					try
					{
						TriggerHold.Active = value;
						FireNodeChange(ConfigurationActions.ConfiguredRtInit);
					}
					finally
					{
						ScriptRecorder.RecorderActive = recorderActive;
					}
                    RecordSetValue(ControlNode.COM_PARAMETER_USE_HOLD_TRIGGER, value);
				}
			}
		}

		/// <summary>
		/// Formeltext des Starttriggers.
		/// </summary>
		/// <remarks>
		/// Gibt nur StringTrigger wieder. Keine Gruppentrigger.
		/// </remarks>
		public virtual string StringTriggerStart
		{
			get
			{
				// This goes through TriggerStart, so it throws when no start trigger child exists.
				return TriggerStart.Formula;
			}
			set
			{
				// Strings are compared by value, so assigning the same formula text is a no-op.
				if (value == StringTriggerStart) return;
				bool recorderActive = ScriptRecorder.RecorderActive;
				ScriptRecorder.RecorderActive = false;
				try
				{
					TriggerStart.Formula = value;
					FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				}
				finally
				{
					ScriptRecorder.RecorderActive = recorderActive;
				}
                RecordSetValue(ControlNode.COM_PARAMETER_START_TRIGGER_FORMULA, value);
			}
		}

		/// <summary>
		/// Formeltext des Stoptriggers.
		/// </summary>
		/// <remarks>
		/// Gibt nur StringTrigger wieder. Keine Gruppentrigger.
		/// </remarks>
		public virtual string StringTriggerStop
		{
			get
			{
				return TriggerStop.Formula;
			}
			set
			{
				if (value == StringTriggerStop) return;
				// This uses the same recorder-off pattern as StringTriggerStart, applied to the
				// stop trigger formula.
				bool recorderActive = ScriptRecorder.RecorderActive;
				ScriptRecorder.RecorderActive = false;
				try
				{
					TriggerStop.Formula = value;
					FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				}
				finally
				{
					ScriptRecorder.RecorderActive = recorderActive;
				}
                RecordSetValue(ControlNode.COM_PARAMETER_STOP_TRIGGER_FORMULA, value);
			}
		}

		/// <summary>
		/// Formeltext des Einfrierungstriggers.
		/// </summary>
		/// <remarks>
		/// Gibt nur StringTrigger wieder. Keine Gruppentrigger.
		/// </remarks>
		public virtual string StringTriggerHold
		{
			get
			{
				return TriggerHold.Formula;
			}
			set
			{
				if (value == StringTriggerHold) return;
				// This uses the same recorder-off pattern as StringTriggerStart, applied to the
				// hold trigger formula.
				bool recorderActive = ScriptRecorder.RecorderActive;
				ScriptRecorder.RecorderActive = false;
				try
				{
					TriggerHold.Formula = value;
					FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				}
				finally
				{
					ScriptRecorder.RecorderActive = recorderActive;
				}
                RecordSetValue(ControlNode.COM_PARAMETER_HOLD_TRIGGER_FORMULA, value);
			}
		}


		/// <summary>
		/// Ausgangskanal.
		/// </summary>
		public virtual Channel OutputChannel
		{
            get
            {
                // The cached channel is resolved lazily from the stored ID once a configuration
                // exists. This read does not subscribe to NodeChanged; InitAfterLoad and the
                // setters do that.
                if (outputChannel == null && Configuration != null)
                {
                    outputChannel = Configuration.GetChannelById(OutputChannelId);
                }
                return outputChannel;
            }
            set
            {
                // Without a configuration the assignment is ignored and nothing is stored.
                if (Configuration == null) return;
                // Clearing a link that is already empty, or setting the channel that is already
                // linked, changes nothing.
                if (value == null && OutputChannelId == 0) return;
                if (value != null && OutputChannelId == value.ID) return;
                // Only numeric output channels are accepted. The checks run before any state
                // changes, so a rejected channel leaves the current link untouched.
                if (value  != null && !value.IsNumber())
                    throw new ParameterValueInvalidException(Properties.Resources.CHANNEL_NOT_TYPE_NUMBER);
                if (value != null && !value.Output)
                    throw new ParameterValueInvalidException(Properties.Resources.CHANNEL_NOT_TYPE_OUTPUT);
                // The OutputChannelId setter does the rest: it moves the subscription, stores the
                // channel name, refreshes status and fires the change event.
                OutputChannelId = value == null ? 0 : value.ID;

                
                RecordSetValue(PARAMETER_OUTPUT_CHANNEL, value);
            }
		}

		/// <summary>
		/// Endwert.
		/// </summary>
        public byte[] OutputEndValue
		{
			get
			{
                try
                {
                    // The end value is stored as the 8-byte encoding of a double, and the default
                    // is the bytes of 0.0. If the stored value is a boxed double rather than a
                    // byte array, the cast throws and the catch converts it. For example, a stored
                    // 2.5 becomes BitConverter.GetBytes(2.5).
                    return (byte[])GetValue(PARAMETER_END_VALUE, BitConverter.GetBytes((double)0.0));
                }
                catch
                {
                    return BitConverter.GetBytes((double)GetValue(PARAMETER_END_VALUE, 0.0));
                }
			}
			set
			{
                // The == operator on arrays compares references, so only the very same array
                // instance is skipped; a new array with equal bytes is stored again.
                if (value == OutputEndValue) return;
			    try
			    {
                    // The result is discarded; the call only checks that the array holds at least
                    // 8 bytes and is not null. Anything that fails is reported as
                    // VALUE_NOT_AVAILABLE.
                    BitConverter.ToDouble(value, 0);
                }
			    catch
			    {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
			    }
				SetOrAddRecordableValue(PARAMETER_END_VALUE, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		/// <summary>
		/// Freigabe des Endwertes.
		/// </summary>
		public bool UseEndValue
		{
			get
			{
				// When the key is absent, the end value is reported as disabled.
				return (bool)GetValue(PARAMETER_END_VALUE_STATUS, false);
			}
			set
			{
				if (value == UseEndValue) return;
				SetOrAddRecordableValue(PARAMETER_END_VALUE_STATUS, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		/// <summary>
		/// Arbeitsfrequenz.
		/// </summary>
		public virtual double WorkingFrequency
		{
			get
			{
				// Without an explicit value, the output channel's sample rate is used if it is at
				// most 1000 Hz. If the channel rate is higher, the default below applies.
				if (!HasValue(PARAMETER_WORKING_FREQUENCY) && outputChannel != null && outputChannel.SampleRateValue <= maxWorkingFrequency)
				{
					// This reads the cached field, not the OutputChannel property, so a link that
					// has not been resolved yet falls through to the default. For example, with no
					// stored value and a 500 Hz channel the result is 500; with a 2000 Hz channel
					// it is 200.
					return outputChannel.SampleRateValue;
				}
				// A node without a stored value and without a usable channel rate gets the 200 Hz default.
				if (!HasValue(PARAMETER_WORKING_FREQUENCY))
				{
					return 200.0;
				}
				// A stored value always wins. A stored 50 returns 50 even if the output channel
				// runs at 500 Hz.
				return (double)GetValue(PARAMETER_WORKING_FREQUENCY);
			}
			set
			{
                // The comparison uses the effective value. Assigning the channel-derived rate
                // explicitly is therefore a no-op, and the frequency keeps following the channel.
                if (value == WorkingFrequency) return;
				// The accepted range is greater than 0 and at most 1000 Hz. For example, 1000 is
				// stored, while 0, -5 and 1500 throw. NaN fails both comparisons and also throws.
				if (value <= maxWorkingFrequency && value > 0)
				{
					SetOrAddRecordableValue(PARAMETER_WORKING_FREQUENCY, value);
					FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                    SetStatusMessages(null);
				}
				else
				{
                    throw new ParameterValueInvalidException(Properties.Resources.EXCEPTION_WORKING_FREQUENCY_OUT_OF_RANGE);
				}
			}
		}     

		/// <summary>
		/// Variablenstatuskanal der Regelung.
		/// </summary>
        public Channel StatusChannel
        {
            get
            {
                // The first ChannelVariableStatus child is returned; a node without one throws
                // instead of returning null.
                foreach (AcquisitionNode node in childList)
			    {
				    if (node is ChannelVariableStatus)
				    {
					    return node as Channel;
				    }
			    }
                throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
            }
        }	

		/// <summary>
		/// Konstruktor.
		/// </summary>
		protected ControlNode() : base()
		{
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="idServer">Einzigartige ID Generator.</param>
		protected ControlNode(IDServer idServer)
			: base(idServer)
		{
		}

		/// <summary>
		/// Initialisiert Referenzen der Knoten, welche nicht als speicherbar implementiert wurden.
		/// </summary>
		public override void InitAfterLoad()
		{
			// The base initialisation runs first. Reading OutputChannel then resolves the cached
			// channel from the stored ID, so the handler is attached to the loaded channel.
			base.InitAfterLoad();
			if (OutputChannel != null)
				OutputChannel.NodeChanged += OnOutputChannelChanged;
            SetStatusMessages(null);

		}

		/// <summary>
		/// Hebt Events der Übergabeknoten bzw. Parameter auf, so dass dieser nicht von den Event
		/// informiert wird.
		/// </summary>
		public virtual void ResetEvents()
		{
			// This pairs with InitAfterLoad. C# events invoke a handler once per subscription, so
			// a handler left attached while subscribing again would run twice.
			if (OutputChannel != null)
				OutputChannel.NodeChanged -= OnOutputChannelChanged;	
		}

		/// <summary>
		/// Edit->Paste
		/// </summary>
		public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
		{
			base.EditPaste(sourceNode, insertIndex);            

            // If this node has no resolved channel after the base paste, the stored ID and name
            // are dropped so no stale link remains.
            if (outputChannel == null)
            {
                RemoveValue(PARAMETER_OUTPUT_CHANNEL);
                RemoveValue(PARAMETER_OUTPUT_CHANNEL_NAME);
            }            

            // Link check   
            ControlNode cNodeRef = sourceNode as ControlNode;

            if (cNodeRef != null)
            {
                // The source node's stored channel name is empty when it has none, so the lookup
                // then relies on the ID alone.
                string linkedChannelName = (string)cNodeRef.GetValue(PARAMETER_OUTPUT_CHANNEL_NAME, string.Empty);

                // Unregister
                if (outputChannel != null) 
                    outputChannel.NodeChanged -= OnOutputChannelChanged;

                // The channel is looked up in this node's configuration by the source's ID and
                // name, replacing whatever the paste left in the field.
                outputChannel = Configuration.GetChannelByIdAndName(cNodeRef.OutputChannelId, linkedChannelName, null);
                if (outputChannel != null)
                {
                    // Register changed message
                    outputChannel.NodeChanged += OnOutputChannelChanged;
                    // If the stored ID already matches, the property setter returns at once and
                    // the subscription above stays. Otherwise the OutputChannelId setter removes
                    // and re-adds the handler on the channel it resolves, so one subscription
                    // remains. A non-numeric or non-output channel throws here.
                    OutputChannel = outputChannel;
                }
            }
            
            
            SetStatusMessages(null);
            
            // A change event is fired even when no channel was linked, so views refresh after
            // every paste.
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
		}

		/// <summary>
		/// Ausgangskanal-ID.
		/// </summary>
		public virtual int OutputChannelId
		{
			get
			{
                // The ID is stored boxed as uint, so it must be unboxed as uint before the
                // conversion to int. The default is 0U, meaning no channel.
                return (int)(uint)GetValue(PARAMETER_OUTPUT_CHANNEL, 0U);
			}
			set
			{
                if (value == OutputChannelId) return;
				SetOrAddValue(PARAMETER_OUTPUT_CHANNEL, (uint)value);
					
                // Without a configuration only the stored ID changes; the cached channel and its
                // subscription are left as they were.
                if (Configuration != null)
                {
                    // The handler is moved from the old channel to the new one, so events from a
                    // channel that is no longer linked stop reaching this node.
                    if (outputChannel != null)
                        outputChannel.NodeChanged -= OnOutputChannelChanged;
                    outputChannel = Configuration.GetChannelById(OutputChannelId);
                    if (outputChannel != null)
                    {
                        outputChannel.NodeChanged += OnOutputChannelChanged;
                        // The name is stored next to the ID so that EditPaste can match the
                        // channel by ID and name. If no channel is found, the previously stored
                        // name stays in place.
                        SetOrAddValue(PARAMETER_OUTPUT_CHANNEL_NAME, outputChannel.Name);
                    }
                    RecordSetValue(ControlNode.PARAMETER_OUTPUT_CHANNEL, outputChannel);
                    SetStatusMessages(null);
                }
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

        /// <summary>
        /// Sammelt Statusmeldungen der Regelung.
        /// </summary>
        /// <param name="invalidObject">Fehlerhaftes Objekt.</param>
        public virtual void SetStatusMessages(object invalidObject = null)
        {
            // Earlier messages are cleared first and the whole list is rebuilt, so repeated calls
            // do not pile up messages.
            SetConfigurationStatusInfo(null);
            List<ConfigurationStatusInfo> csList = new List<ConfigurationStatusInfo>();

            // The name is empty when no channel is cached, which gives a "no output channel"
            // warning. Otherwise the cached channel's activity and validity are checked.
            if (OutputChannelName == string.Empty)
            {
                csList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Properties.Resources.NO_OUTPUT_CHANNEL, this));
            }
            else if (outputChannel != null)
            {
                if (!outputChannel.Active)
                    csList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Properties.Resources.OUTPUT_CHANNEL_INACTIVE, this));
                if (!outputChannel.ValidWithoutWarning) 
                    csList.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Properties.Resources.OUTPUT_CHANNEL_INVALID, this));
            }

            // Subclasses add their own messages through this hook, after the output channel
            // checks.
            csList.AddRange(UpdateStatusMessages(invalidObject));
            
            AddRangeConfigurationStatusInfo(csList);
        }

        /// <summary>
        /// Aktualisiert und aggregiert Statusmeldungen.
        /// </summary>
        /// <param name="invalidObject">Fehlerhaftes Objekt.</param>
        /// <remarks>
        /// Funktion wird von SetStatusMessages aufgerufen.
        /// </remarks>
        protected virtual List<ConfigurationStatusInfo> UpdateStatusMessages(object invalidObject)
        {
            return new List<ConfigurationStatusInfo>();
        }

        /// <summary>
        /// Liefert true, wenn Objekt gültig ist.
        /// </summary>
        public override bool Valid
        {
            get
            {
                // Only an active trigger that is invalid makes the node invalid; inactive triggers
                // are ignored. Each property throws if its trigger child is missing.
                if (!TriggerStart.Valid && TriggerStart.Active) return false;
                if (!TriggerStop.Valid && TriggerStop.Active) return false;
                if (!TriggerHold.Valid && TriggerHold.Active) return false;
                return base.Valid;
            }
        }

        /// <summary>
        /// Liefert true, wenn Objekt ohne Warnung gültig ist.
        /// </summary>
        public override bool ValidWithoutWarning
        {
            get
            {
                // This applies the same rule to warnings. Once all active triggers pass, an OK
                // status returns true without asking the base class.
                if (!TriggerStart.ValidWithoutWarning && TriggerStart.Active) return false;
                if (!TriggerStop.ValidWithoutWarning && TriggerStop.Active) return false;
                if (!TriggerHold.ValidWithoutWarning && TriggerHold.Active) return false;

                if (StatusConsiderActive == StatusType.STATUS_OK) return true;
                return base.ValidWithoutWarning;
            }
        }

        /// <summary>
        /// Liefert den Fehlertyp des Knoten.
        /// </summary>
        /// <remarks>
        /// Wenn ein Trigger einen Fehler aufweist, resultiert dies auch in der Regelung.
        /// </remarks>
        public override CALVETIX.Shared.Types.StatusType ConfigurationStatusType
        {
            get
            {
                // The result keeps the highest StatusType value found on the base or on any active
                // child. For example, a base OK combined with an active start trigger at warning
                // level returns warning.
                StatusType bad = base.ConfigurationStatusType;
                foreach (ParamObject pObject  in ChildList)
			        {
				        if (pObject is ChannelFormulaTriggerStart && (pObject as ChannelFormulaTriggerStart).Active && (pObject as ChannelFormulaTriggerStart).ConfigurationStatusType > bad)
				        {
					        bad = (pObject as ChannelFormulaTriggerStart).ConfigurationStatusType;
				        }
                        if (pObject is ChannelFormulaTriggerStop && (pObject as ChannelFormulaTriggerStop).Active && (pObject as ChannelFormulaTriggerStop).ConfigurationStatusType > bad)
                        {
                            bad = (pObject as ChannelFormulaTriggerStop).ConfigurationStatusType;
                        }
                        if (pObject is ChannelFormulaTriggerHold && (pObject as ChannelFormulaTriggerHold).Active && (pObject as ChannelFormulaTriggerHold).ConfigurationStatusType > bad)
                        {
                            bad = (pObject as ChannelFormulaTriggerHold).ConfigurationStatusType;
                        }
                        if (pObject is Channel && (pObject as Channel).Active && (pObject as Channel).ConfigurationStatusType > bad)
				        {
					        bad = (pObject as Channel).ConfigurationStatusType;
				        }
			        }
                return bad;                
            }
        }
		
		/// <summary>
		/// Arbeitsfrequenz-Liste.
		/// </summary>
		public static readonly List<ValueWithUnit> WorkingFrequencyList = new List<ValueWithUnit>
		{ 
			new ValueWithUnit(1,PhysicalDimensionTypes.Frequency),
			new ValueWithUnit(5,PhysicalDimensionTypes.Frequency),
			new ValueWithUnit(10,PhysicalDimensionTypes.Frequency),
			new ValueWithUnit(50,PhysicalDimensionTypes.Frequency),
			new ValueWithUnit(100,PhysicalDimensionTypes.Frequency),
			new ValueWithUnit(200,PhysicalDimensionTypes.Frequency),
			new ValueWithUnit(500,PhysicalDimensionTypes.Frequency),
			new ValueWithUnit(1000,PhysicalDimensionTypes.Frequency)
		};

		/// <summary>
		/// Liefert alle Kanäle dieses Knotens.
		/// </summary>
		public override void GetGlobalChannels(System.Collections.IList list)
		{
			// Visible channel children that are not formula channels are added to the list. The
			// method then recurses into every child, including those not added.
			foreach (AcquisitionNode an in childList)
			{
                if (an is Channel && !(an is ChannelFormula) && an.IsVisible())
					list.Add(an as Channel);
				an.GetGlobalChannels(list);
			}
		}

        /// <summary>
        /// Überprüft, ob im Optionsmodus "Variablenkonfiguration" aktiv ist.
        /// </summary>
        public override bool IsVisible()
        {
            // Visibility depends only on the global setting, so it is the same for every control
            // node.
            return CALVETIX.IPEmotion.Base.Settings.VariableConfiguration;
        }

        /// <summary>
        /// Resolve broken links
        /// </summary>
        protected override void ResolveBrokenLink(IpeMotionNode node, object extraInfo)
        {
            // Only a channel can repair the link, and extraInfo must be a boxed BrokenLinkControl
            // or the unboxing cast throws.
            if (!(node is Channel))
                return;

            if ((BrokenLinkControl)extraInfo == BrokenLinkControl.OutputChannel)
            {
                // The ID setter subscribes to the channel it resolves, and the field is then set
                // directly to the repairing node.
                OutputChannelId = node.ID;
                outputChannel = node as Channel;

                SetStatusMessages(null);
            }
        }

        /// <summary>
        /// Setzt aktuelle Namen der gelinkten Kanäle in der Konfiguration (Parameter) neu.
        /// </summary>
        public virtual void SetLinkedChannelNames()
        {
            // Only a resolved channel refreshes the stored name; with no cached channel, any
            // stored name is left unchanged.
            if (outputChannel != null)
            {
                SetOrAddValue(PARAMETER_OUTPUT_CHANNEL_NAME, outputChannel.Name);
            }
        }

        /// <summary>
        /// Handles the event, when anything in the output channel changed
        /// </summary>        
        protected virtual void OnOutputChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            // On deletion or a global/local change, the broken link is registered with the current
            // ID before that ID is cleared. This order lets ResolveBrokenLink reconnect the same
            // channel later.
            if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted ||
                (e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
            {
                IpeMotionNode.AddBrokenLink(this, OutputChannelId, BrokenLinkControl.OutputChannel);
                // With a configuration present, the ID setter unsubscribes from the old channel,
                // which is still in the field at this point, before the field is cleared.
                OutputChannelId = 0;
                outputChannel = null;
                SetStatusMessages(null);
            }
            else if ((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged ||
                (e.ExecutedActions & ConfigurationActions.StatusChanged) == ConfigurationActions.StatusChanged ||
                (e.ExecutedActions & ConfigurationActions.PhysicalRangeChanged) == ConfigurationActions.PhysicalRangeChanged)
            {
                SetStatusMessages(null);
            }
            else
            {
                // On a rename, the new name is stored only when the sender is the current output
                // channel.
                if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
                {
                    if ((Channel)sender == OutputChannel)
                    {
                        SetOrAddValue(PARAMETER_OUTPUT_CHANNEL_NAME, ((Channel)sender).Name);
                    }
                    SetStatusMessages(null);
                }
            }
        }  

        /// <summary>
        /// Liefert den Starttrigger.
        /// </summary>
        public ChannelFormulaTriggerStart TriggerStart
		{
			get
			{
				// The first start trigger child is returned; if none exists the getter throws
				// instead of returning null.
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelFormulaTriggerStart)
						return node as ChannelFormulaTriggerStart;
				}
				throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

        /// <summary>
        /// Liefert den Stoptrigger.
        /// </summary>
		public ChannelFormulaTriggerStop TriggerStop
        {
            get
            {
                foreach (AcquisitionNode node in childList)
                {
                    if (node is ChannelFormulaTriggerStop)
                        return node as ChannelFormulaTriggerStop;
                }
                throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
            }
        }

        /// <summary>
        /// Liefert den Einfrierungstrigger.
        /// </summary>
		public ChannelFormulaTriggerHold TriggerHold
        {
            get
            {
                foreach (AcquisitionNode node in childList)
                {
                    if (node is ChannelFormulaTriggerHold)
                        return node as ChannelFormulaTriggerHold;
                }
                throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
            }
        }

        /// <summary>
        /// Name des Ausgabekanals.
        /// </summary>
        public virtual string OutputChannelName
		{
			get
			{
				// This uses the field, so an unresolved link reads as empty and does not trigger
				// the lazy lookup.
				if (outputChannel == null) return string.Empty;
				return outputChannel.Name;
			}
			set
			{
				if (value != OutputChannelName)
				{
					Channel newOut = null;

					// All global channels are scanned without stopping early, so when several
					// numeric output channels share the name, the last one wins.
					foreach (Channel ch in Configuration.GlobalChannelArray)
					{
						if (ch.Name == value && ch.IsNumber() && ch.Output)
						{
							newOut = ch;
						}
					}
					// An empty string clears the link, while a non-empty name that matches no
					// channel throws before anything changes.
					if (newOut == null && value != string.Empty)
					{
                        throw new ParameterValueInvalidException(Properties.Resources.EXCEPTION_OUTPUT_CHANNEL_NOT_AVAILABLE);
					}
					// The handler is removed from the old channel here; the OutputChannelId setter
					// attaches it to the channel it resolves.
					if (outputChannel != null)
						outputChannel.NodeChanged -= OnOutputChannelChanged;
					outputChannel = newOut;
					if (newOut != null)
						OutputChannelId = newOut.ID;
					else
                    {
                        OutputChannelId = 0;
                        // When the link is cleared, the stored name is removed as well, so no name
                        // is left without a channel.
                        RemoveValue(ControlNode.PARAMETER_OUTPUT_CHANNEL_NAME);
                    }
					SetStatusMessages(null);
				}
			}
		}        

		
		/// <summary>
		/// Arbeitsfrequenz-Wert mit Einheit.
		/// </summary>
		public ValueWithUnit WorkingFrequencyValueWithUnit
		{
			get
			{
				return new ValueWithUnit(WorkingFrequency, PhysicalDimensionTypes.Frequency);
			}
			set
			{
                if (value == WorkingFrequencyValueWithUnit) return;
				// A value whose unit is not frequency is ignored without an error.
				if (value.UnitType == PhysicalDimensionTypes.Frequency)
				{
					WorkingFrequency = value.Value;
				}
			}
		}

		/// <summary>
		/// Arbeitsfrequenz-Content für DataGridView.
		/// </summary>
		public string WorkingFrequencyString
		{
			get
			{
				return WorkingFrequencyValueWithUnit.ToString();
			}
            set
            {
                if (value == WorkingFrequencyString) return;
                // The text is parsed by ValueWithUnit and then passes through WorkingFrequency, so
                // an out-of-range result throws there.
                WorkingFrequencyValueWithUnit = new ValueWithUnit(value, PhysicalDimensionTypes.Frequency);
            }
		}

		/// <summary>
		/// Endwert-Konvertierung.
		/// </summary>
		public string OutputEndValueString
		{
            get
            {
                // The double is formatted with the current culture, so 1.5 may appear as "1,5".
                return BitConverter.ToDouble(OutputEndValue, 0).ToString();
            }
			set
			{
                if (value == OutputEndValueString) return;
                double endVal;
			    try
			    {
                    endVal = Convert.ToDouble(value);
			    }
			    catch
			    {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
			    }

                OutputEndValue = BitConverter.GetBytes(endVal);
			}
		}

        /// <summary>
        /// Bekannte Eigenschaften für die Aufzeichnung.
        /// </summary>
        /// <seealso cref="AcquisitionNode.KnownProperties"/>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The dictionary is static, so it is built once and shared by every control node
                // and subclass. Its keys are the parameter keys that the setters above record.
                if (commands == null)
                {
                    commands = new Dictionary<string, string>();

                    commands.Add("name", "Name");
                    commands.Add(ControlNode.PARAMETER_ACTIVE, "Active");
                    commands.Add("comment", "Description");

                    commands.Add(ControlNode.PARAMETER_OUTPUT_CHANNEL, "");
                    commands.Add(ControlNode.PARAMETER_END_VALUE, "");
                    commands.Add(ControlNode.PARAMETER_WORKING_FREQUENCY, "");
                    commands.Add(ControlNode.PARAMETER_END_VALUE_STATUS, "");
                    commands.Add(ControlNode.COM_PARAMETER_USE_START_TRIGGER, "");
                    commands.Add(ControlNode.COM_PARAMETER_USE_STOP_TRIGGER, "");
                    commands.Add(ControlNode.COM_PARAMETER_USE_HOLD_TRIGGER, "");
                    commands.Add(ControlNode.COM_PARAMETER_START_TRIGGER_FORMULA, "");
                    commands.Add(ControlNode.COM_PARAMETER_STOP_TRIGGER_FORMULA, "");
                    commands.Add(ControlNode.COM_PARAMETER_HOLD_TRIGGER_FORMULA, "");
                }
                return commands;
            }
        }

        /// <summary>
        /// Liefert zugehörigen VBScript Quellcode.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Every command yields an empty string.
            string outString = string.Empty;           

            return outString;
        }

        /// <summary>
        /// Erzeugt die Namen der Unterkanäle aus dem Namen des Vaterknotens neu.
        /// </summary>
		protected virtual void GenerateChildNames(string oldParentName, string newParentName)
		{
            foreach (object o in childList)
			    {
				    if (o is Channel)
				    {
					    Channel c = o as Channel;
					    // Default child names have the form "<DefaultName>-<parent name>". For
					    // example, renaming the parent from "Ctrl1" to "Ctrl2" turns
					    // "Status-Ctrl1" into "Status-Ctrl2", leaves a user-chosen name untouched
					    // and gives an empty name the new default.
					    string oldName = c.DefaultName + "-" + oldParentName;
					    string newName = c.DefaultName + "-" + newParentName;

					    if (c.Name == oldName || c.Name == string.Empty)
					    {
						    c.Name = newName;
					    }
				    }
			    }
		}

		/// <summary>
		/// Informiert über Undo/Redo.
		/// </summary>
		public override void NotifyUndoRedo(CALVETIX.Shared.Base.UndoRedo.ICommand command)
        {
            base.NotifyUndoRedo(command);
            if (Configuration != null)
            {
                // After undo or redo, each channel child is removed from the configuration's
                // variables and then added again, so the entries reflect the restored state.
                foreach (Channel c in ChildList.OfType<Channel>())
                {
                    Configuration.RemoveVariable(c);
                    Configuration.SetVariable(c);
                }
            }
            FireNodeChange(ConfigurationActions.OnlineView);
		}

		/// <summary>
		/// Liefert oder legt Name des Knoten fest.
		/// </summary>
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				if (value == base.Name)
					return;
				// The old name is captured before the base setter runs, so that child names built
				// from it can still be matched.
				string oldName = base.Name;
				base.Name = value;
                bool recorderActive = ScriptRecorder.RecorderActive;
                // Recording is switched off while the children are renamed, so those follow-on
                // renames are not recorded as separate steps.
                ScriptRecorder.RecorderActive = false;
                try
                {
				    GenerateChildNames(oldName, Name);
				}
                finally
                {
                    ScriptRecorder.RecorderActive = recorderActive;
                }
                
			}
		}
    }

}
