/*
 * Turns a sequence of profile steps into a reference-value profile, with tolerance bands and
 * violation counting against a chosen numeric input channel. Stored parameters (tolerances,
 * display range, source channel) are read and written through GetValue/SetOrAddValue, and each
 * change follows the same path: UpdateInternalChannelParameters rewrites the child formulas,
 * limits and the internal file generator, then the abstract InitProfileSpecificValues recomputes
 * the time, reference and tolerance vectors. Change events from the source channel and from
 * sequence steps are routed into the same recomputation. InitAfterLoad subscribes those handlers
 * and ResetEvents removes them, so the two must stay symmetric.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// Abstract base for profile generators; a subclass supplies the profile type and fills the
	/// value vectors in InitProfileSpecificValues. Its helper channels, formulas, limits and file
	/// generator are looked up among its own children rather than held in fields, except for the
	/// cached file generator.
	/// </summary>
	[CLSCompliant(true)]
	public abstract class ProfileGeneratorBase : SequenceControl
	{
		#region Constants

		/// <summary>
		/// Parameter keys under which the settings below are stored; the same keys are mapped to
		/// property names in KnownProperties.
		/// </summary>
		public const string PARAMETER_SOURCE_CHANNEL = "sourceChannel";

		public const string PARAMETER_SOURCE_CHANNEL_NAME = "sourceChannelName";

		public const string PARAMETER_TOLERANCE_MODE = "toleranceMode";

		public const string PARAMETER_TOLERANCE_LOWER = "toleranceLower";

		public const string PARAMETER_TOLERANCE_UPPER = "toleranceUpper";

		public const string PARAMETER_TOLERANCE_LOWER_PERCENT = "toleranceLowerPercent";

		public const string PARAMETER_TOLERANCE_UPPER_PERCENT = "toleranceUpperPercent";

		#endregion

		#region Private Members

		/// <summary>
		/// Cached source channel, resolved lazily from SourceChannelId; it is also the object that
		/// OnInputChannelChanged is subscribed to, so it must be unsubscribed before being
		/// replaced.
		/// </summary>
		private Channel _sourceChannel;

		/// <summary>
		/// Cached file-generator child, found and configured on first access through FileGenerator.
		/// </summary>
		private FunctionGeneratorFileBase _internalFgen;

		#endregion

		/// <summary>
		/// Map of parameter keys to property names, static and therefore built once and shared by
		/// every instance of every subclass.
		/// </summary>
		private static Dictionary<string, string> commands;
		private static bool commandListInited;

		#region Public Members
		
		// one and only ProfileType can be produced by this profile generator base class:
		public abstract ProfileGeneratorType ProfileType { get; }
        public abstract string ProfileTypeName { get; }

		/// <summary>
		/// The getter resolves the channel from the stored ID only while nothing is cached and a
		/// configuration exists. The setter ignores calls without a configuration or with no real
		/// change, rejects non-numeric channels, and then goes through SourceChannelId, which does
		/// the resubscription and recomputation.
		/// </summary>
		public Channel SourceChannel
		{
			get
			{
				if (_sourceChannel == null && Configuration != null)
				{
					_sourceChannel = Configuration.GetChannelById(SourceChannelId);
				}
				return _sourceChannel;
			}
			set
			{
				if (Configuration == null) return;

				if (value == null && SourceChannelId == 0) return;

				if (value != null && SourceChannelId == value.ID) return;

				if (value != null && ! value.IsNumber())
				{
					throw new ParameterValueInvalidException(Properties.Resources.CHANNEL_NOT_TYPE_NUMBER);
				}

				// A null channel is stored as ID 0, the value the other code treats as "no source
				// channel".
				SourceChannelId = value == null ? 0 : value.ID;
				RecordSetValue(PARAMETER_SOURCE_CHANNEL, value);
			}
		}

		#region Tolerance parameters

		/// <summary>
		/// Absolute lower tolerance, default 10.0, used in Fixed mode as "reference minus value".
		/// </summary>
		[ScriptRecordable("toleranceLowerFixed")]
		public Double ToleranceLowerFixed
		{
			get { return (Double)GetValue(PARAMETER_TOLERANCE_LOWER, 10.0); }
			set
			{
				// Double.Equals also treats NaN as equal to NaN, so repeatedly assigning NaN does
				// nothing.
				if (value.Equals(ToleranceLowerFixed)) return;
                SetOrAddRecordableValue(PARAMETER_TOLERANCE_LOWER, value); 
            // Formulas are rewritten first, then the subclass recomputes its vectors, then
            // listeners are notified; all inside a ScriptRecordingSurpresser scope so only this
            // property assignment is recorded.
            using (new ScriptRecordingSurpresser())
				{
					UpdateInternalChannelParameters();
	                InitProfileSpecificValues();
					FireNodeChange(ConfigurationActions.Configured);
				}
			}
		}

		/// <summary>
		/// Absolute upper tolerance, default 10.0, used in Fixed mode as "reference plus value".
		/// </summary>
		[ScriptRecordable("toleranceUpperFixed")]
		public Double ToleranceUpperFixed
		{
            get { return (Double)GetValue(PARAMETER_TOLERANCE_UPPER, 10.0); }
			set
			{
				if (value.Equals(ToleranceUpperFixed)) return;
                SetOrAddRecordableValue(PARAMETER_TOLERANCE_UPPER, value); 
				using (new ScriptRecordingSurpresser())
				{
					UpdateInternalChannelParameters();
	                InitProfileSpecificValues();
					FireNodeChange(ConfigurationActions.Configured);
				}
			}
		}

		/// <summary>
		/// Lower tolerance in Percentual mode, stored as a fraction from 0 to 1 (default 0.10);
		/// ToleranceLowerString converts from the percent form.
		/// </summary>
		[ScriptRecordable("toleranceLowerPercent")]
		public Double ToleranceLowerPercent
		{
			get { return (Double)GetValue(PARAMETER_TOLERANCE_LOWER_PERCENT, 0.10); }
			set
			{
				if (value.Equals(ToleranceLowerPercent)) return;

				// Range is checked only after the no-change test, so re-assigning the current
				// value never throws.
				if (value < 0 || value > 1)
				{
					throw new ParameterValueInvalidException(string.Format(Properties.Resources.VALUE_OUT_OF_RANGE, 0.0, 1.0));
				}
                SetOrAddRecordableValue(PARAMETER_TOLERANCE_LOWER_PERCENT, value); 
				using (new ScriptRecordingSurpresser())
				{
					UpdateInternalChannelParameters();
	                InitProfileSpecificValues();
					FireNodeChange(ConfigurationActions.Configured);
				}
			}
		}

		/// <summary>
		/// Upper tolerance in Percentual mode, stored as a fraction from 0 to 1 (default 0.10).
		/// </summary>
		[ScriptRecordable("toleranceUpperPercent")]
		public Double ToleranceUpperPercent
		{
			get { return (Double)GetValue(PARAMETER_TOLERANCE_UPPER_PERCENT, 0.10); }
			set
			{
				if (value.Equals(ToleranceUpperPercent)) return;

				if (value < 0 || value > 1)
				{
					throw new ParameterValueInvalidException(string.Format(Properties.Resources.VALUE_OUT_OF_RANGE, 0.0, 1.0));
				}
                SetOrAddRecordableValue(PARAMETER_TOLERANCE_UPPER_PERCENT, value); 
				using (new ScriptRecordingSurpresser())
				{
					UpdateInternalChannelParameters();
	                InitProfileSpecificValues();
					FireNodeChange(ConfigurationActions.Configured);
				}
			}
		}

		/// <summary>
		/// Selects how the tolerance formulas are built; persisted as its Int32 value and cast back
		/// to the enum on read, defaulting to Fixed.
		/// </summary>
		[ScriptRecordable("toleranceMode")]
		public ProfileToleranceMode ToleranceMode
		{
            get { return (ProfileToleranceMode)GetValue(PARAMETER_TOLERANCE_MODE, ProfileToleranceMode.Fixed); }
			set
			{
				if (value == ToleranceMode) return;

                SetOrAddRecordableValue(PARAMETER_TOLERANCE_MODE, (Int32)value); 
				using (new ScriptRecordingSurpresser())
				{
					UpdateInternalChannelParameters();
	                InitProfileSpecificValues();
					FireNodeChange(ConfigurationActions.Configured);
				}
			}
		}

		#endregion

		/// <summary>
		/// The base removes the step first; the handler is then detached so the removed step no
		/// longer triggers recomputation, and the vectors are rebuilt without it.
		/// </summary>
		public override void DeleteSequenceControlStep(SequenceControlStep deleteSequenceControlStep)
		{
			base.DeleteSequenceControlStep(deleteSequenceControlStep);

			using (new ScriptRecordingSurpresser())
			{
				deleteSequenceControlStep.NodeChanged -= OnSequenceStepNodeChanged;
                InitProfileSpecificValues();
			}
		}

		#region Redefine AV properties

		/// <summary>
		/// The six trigger overrides below store the value in the base and then mirror it into the
		/// internal file generator, so the two never disagree; the mirroring is kept out of script
		/// recording.
		/// </summary>
		[ScriptRecordable("useTriggerStart")]
		public override Boolean UseTriggerStart
		{
			get
			{
				return base.UseTriggerStart;
			}
			set
			{
				if (UseTriggerStart == value) return;

				base.UseTriggerStart = value;

				using (new ScriptRecordingSurpresser())
				{
					FileGenerator.UseTriggerStart = value;
				}
			}
		}

		[ScriptRecordable("useTriggerHold")]
		public override Boolean UseTriggerHold
		{
			get
			{
				return base.UseTriggerHold;
			}
			set
			{
				if (UseTriggerHold == value) return;

				base.UseTriggerHold = value;

				using (new ScriptRecordingSurpresser())
				{
					FileGenerator.UseTriggerHold = value;
				}
			}
		}

		[ScriptRecordable("useTriggerStop")]
		public override Boolean UseTriggerStop
		{
			get
			{
				return base.UseTriggerStop;
			}
			set
			{
				if (UseTriggerStop == value) return;

				base.UseTriggerStop = value;

				using (new ScriptRecordingSurpresser())
				{
					FileGenerator.UseTriggerStop = value;
				}
			}
		}

		[ScriptRecordable("stringTriggerStart")]
		public override String StringTriggerStart
		{
			get
			{
				return base.StringTriggerStart;
			}
			set
			{
				if (StringTriggerStart == value) return;

				base.StringTriggerStart = value;

				using (new ScriptRecordingSurpresser())
				{
					FileGenerator.StringTriggerStart = value;
				}
			}
		}

		[ScriptRecordable("stringTriggerHold")]
		public override String StringTriggerHold
		{
			get
			{
				return base.StringTriggerHold;
			}
			set
			{
				if (StringTriggerHold == value) return;

				base.StringTriggerHold = value;

				using (new ScriptRecordingSurpresser())
				{
					FileGenerator.StringTriggerHold = value;
				}
			}
		}

		[ScriptRecordable("stringTriggerStop")]
		public override String StringTriggerStop
		{
			get
			{
				return base.StringTriggerStop;
			}
			set
			{
				if (StringTriggerStop == value) return;

				base.StringTriggerStop = value;

				using (new ScriptRecordingSurpresser())
				{
					FileGenerator.StringTriggerStop = value;
				}
			}
		}

		#endregion

		/// <summary>
		/// A loop count of zero is accepted and means endless repetition; see LoopCount and
		/// LoopCountString.
		/// </summary>
		protected override Boolean IsLoopCountZeroAllowed { get { return true; } }

		#region AV overrides

		/// <summary>
		/// After loading, the event subscriptions that ResetEvents removes are re-established,
		/// status is refreshed, and the vectors are computed once from the loaded state.
		/// </summary>
		public override void InitAfterLoad()
		{
			base.InitAfterLoad();

			if (SourceChannel != null)
			{
				SourceChannel.NodeChanged += OnInputChannelChanged;
			}

			// OfType skips any entries in the step array that are not SequenceControlStep.
			foreach (SequenceControlStep stepParam in SequenceControlStepArray.OfType<SequenceControlStep>())
			{
				stepParam.NodeChanged += OnSequenceStepNodeChanged;
			}

			SetStatusMessages();

			InitProfileSpecificValues();
		}

		/// <summary>
		/// Mirror of InitAfterLoad's subscriptions; any handler added there has to be removed here.
		/// </summary>
		public override void ResetEvents()
		{
			base.ResetEvents();
			
			foreach (SequenceControlStep stepParam in SequenceControlStepArray.OfType<SequenceControlStep>())
			{
				stepParam.NodeChanged -= OnSequenceStepNodeChanged;
			}

			if (SourceChannel != null)
			{
				SourceChannel.NodeChanged -= OnInputChannelChanged;
			}
		}

		public override AcquisitionNodeType AcquisitionNodeType
		{
			get { return AcquisitionNodeType.NODE_TPE_PROFILE_GENERATOR; }
		}

		public override AcquisitionNodeGroups AcquisitionNodeGroup
		{
			get { return AcquisitionNodeGroups.ProfileGenerator; }
		}

		public override GroupType GetGroup()
		{
			return GroupType.ProfileGenerator;
		}

		/// <summary>
		/// Deletion is delegated to the owning configuration; with any other parent the call does
		/// nothing.
		/// </summary>
		public override void EditDelete()
		{
			var pgcParent = parent as ProfileGeneratorConfiguration;
			if (pgcParent == null)
				return;

			pgcParent.DeleteProfileGenerator(this);
		}

		/// <summary>
		/// Pasting is refused while acquisition runs; otherwise only whole profile generators and
		/// single sequence steps are accepted.
		/// </summary>
		public override Boolean CanPaste(GroupType group)
		{
			if (Configuration.IsAcquisitionRunning()) return false;

			// allow pasting of sequence control steps:
			if (group == GroupType.ProfileGenerator || group == GroupType.SequenceControl)
				return true;

			return false;
		}

		/// <summary>
		/// Two paste paths: a whole profile generator replaces this one's settings, source channel
		/// and steps, while a single step is inserted or merged depending on its type. In both
		/// cases status is refreshed and a ConfiguredRtInit change is fired at the end.
		/// </summary>
		public override void EditPaste(IpeMotionNode sourceNode, Int32 insertIndex)
		{
			var parameterChanged = false;

			if (sourceNode.GetGroup() == GroupType.ProfileGenerator)
			{
				base.EditPaste(sourceNode, insertIndex);

				// never take over an admistered source channel - esp. paste into a different configuration would bring a reference 
                // to a wrong channel into this profile generator!
                if (_sourceChannel == null)
				{
					// Without a resolved channel here, copied source-channel parameters are
					// dropped rather than left pointing at an unrelated channel.
					RemoveValue(PARAMETER_SOURCE_CHANNEL);
					RemoveValue(PARAMETER_SOURCE_CHANNEL_NAME);
				}

                var other = sourceNode as ProfileGeneratorBase;
                if (other != null)
				{
					// The channel is matched by both ID and name, so an ID that happens to exist
					// in another configuration is not adopted unless its name matches too.
					var tmpSourceChannelName = (String)other.GetValue(PARAMETER_SOURCE_CHANNEL_NAME, String.Empty);

					if (_sourceChannel != null) _sourceChannel.NodeChanged -= OnInputChannelChanged;//Must be unsubscribed before the Configuration is changed
                    _sourceChannel = Configuration.GetChannelByIdAndName(other.SourceChannelId, tmpSourceChannelName);

					if (_sourceChannel != null)
					{
						_sourceChannel.NodeChanged += OnInputChannelChanged;
                    
						// Going through the property setter stores the ID and recomputes; the
						// setter re-subscribes the same channel after removing the line-above
						// subscription, leaving exactly one handler attached.
						SourceChannel = _sourceChannel;
					}

					// Sequence Control Steps: delete all and re-paste
					SequenceControlStepArray.StepList.Clear();

					foreach (SequenceControlStep step in (ParamObject)other.SequenceControlStepArray)
					{
                        SequenceControlStep newStep = InsertSequenceControlStep(SequenceControlStepArray.GetChildCount(), step.StepType);
						newStep.EditPaste(step, -1);
						parameterChanged = true;
					}
				}
			}
			else if (sourceNode.GetGroup() == GroupType.SequenceControl)
			{
                var sourceStep = sourceNode as SequenceControlStep;
                if (sourceStep == null)
                    return;

				// BlockLink and RunScript are ignored entirely; SetChannel and CheckChannel go
				// through the base paste; ReferenceValue gets a new step at insertIndex that is
				// then filled from the source. Other step types fall through without change.
				switch (sourceStep.StepType)
				{
					// these have no relevance when pasting into this node:
					case StepType.BlockLink:
					case StepType.RunScript:
						return;
					case StepType.SetChannel:
					case StepType.CheckChannel:
						{// just paste into deactived steps:
							base.EditPaste(sourceNode, insertIndex);
						}
						break;

					case StepType.ReferenceValue:
						{// insert a new step and paste it into there:
                            SequenceControlStep newStep = InsertSequenceControlStep(insertIndex, sourceStep.StepType);
							newStep.EditPaste(sourceNode, -1);
							parameterChanged = true;
						}
						break;
				}
			}

			// Vectors are recomputed only when steps were actually added, but status and the
			// change event are always issued.
			if (parameterChanged)
				InitProfileSpecificValues();

			SetStatusMessages();
			FireNodeChange(ConfigurationActions.ConfiguredRtInit);
		}

		/// <summary>
		/// Status messages depend on the configuration, so they are only refreshed once one is
		/// attached.
		/// </summary>
		public override void InitId(IDServer idServer)
		{
			base.InitId(idServer);

			if (Configuration == null) return;

			SetStatusMessages();
		}

		#endregion
		#region Internal Functions

		/// <summary>
		/// Adopts the first FunctionGeneratorFileBase child and gives it an ID, this node as
		/// parent, and names derived from this node's name (for example "&lt;generator
		/// text&gt;-Profile1"). It uses the hold trigger only, driven by a formula built from the
		/// time channel's name.
		/// </summary>
		private void InitFunctionGeneratorFile()
		{
			foreach (var child in childList.OfType<FunctionGeneratorFileBase>())
			{
				_internalFgen = child;
				break;
			}

			_internalFgen.InitId(documentIdServer);
			_internalFgen.Parent = this;
			_internalFgen.Name = string.Format("{0}-{1}", Properties.Resources.FGEN_FILE_GENERATOR,Name);
			_internalFgen.TriggerStart.Name = _internalFgen.TriggerStart.DefaultName + "-" + Name;
			_internalFgen.TriggerStop.Name = _internalFgen.TriggerStop.DefaultName + "-" + Name;
			_internalFgen.TriggerHold.Name = _internalFgen.TriggerHold.DefaultName + "-" + Name;

			//use hold only
			_internalFgen.UseTriggerHold = true;
			// set actual trigger channel:
			_internalFgen.TriggerHold.Formula = String.Format("VALID(IF(DIFF(\"{0}\");0;1);0)", TimeChannel.Name);

			_internalFgen.SetStatusMessages();
		}

		/// <summary>
		/// Builds a Limit from the Limit.xml template in the application template path, or returns
		/// null when that file is absent. The limit writes "1" into the violation status channel on
		/// violation and resets it to "0", and its own comparison formula is hidden. It is added as
		/// a child, so the tolerance-limit getters find it next time.
		/// </summary>
		private Limit CreateToleranceLimit(ComparisonOperator comparisonOperator, MessageOutputPlaces outputPlaces)
		{
			var templateLim = ApplicationSettings.TemplatePath + "Limit.xml";
			if (! File.Exists(templateLim)) return null; // no Profile generator plugin

			var reader = new XmlModelReader(templateLim, AcquisitionConfiguration.ModelVersion);
			var lim = (Limit)reader.Read(AcquisitionConfiguration.Factory);
			lim.InitId(documentIdServer);
			lim.Parent = this;

			lim.ComparisonOperator = comparisonOperator;
			lim.MessageOutputPlaces = outputPlaces;
			lim.OutputChannel = ViolationStatusChannel;
			lim.OutputValueString = "1";
			lim.OutputReset = true;
			lim.OutputResetValueString = "0";
			lim.Active = true;
			lim.ComparisonFormula.Visible = false;

			AddChild(lim);
			return lim;
		}

		/// <summary>
		/// Stores the current channel name next to the ID so a later lookup, such as
		/// GetChannelByIdAndName during paste, can match on both.
		/// </summary>
		public override void SetLinkedChannelNames()
		{
			base.SetLinkedChannelNames();

			if (_sourceChannel == null) return;

			SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, _sourceChannel.Name);
		}

		/// <summary>
		/// Reacts to one change category per event, in the order checked here; the first matching
		/// flag returns. Deletion or a global/local switch records a broken link and detaches the
		/// channel. Activity, status, range and name changes only refresh status, a rename also
		/// updating the stored name, and display-setting changes are passed on to the reference
		/// channel.
		/// </summary>
		private void OnInputChannelChanged(Object sender, AcquisitionNodeChangedEventArgs e)
		{
			if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted ||
				(e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
			{
				// The broken link is recorded with the old ID before it is cleared.
				AddBrokenLink(this, SourceChannelId, BrokenLinkControl.InputChannel);
				// Clearing the ID runs the SourceChannelId setter while _sourceChannel still
				// points at the old channel, so that setter unsubscribes this handler from it; the
				// field is nulled afterwards.
				SourceChannelId = 0;
				_sourceChannel = null;
				SetStatusMessages();
				return;
			}

			if ((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged)
			{
				SetStatusMessages();
				return;
			}

			if ((e.ExecutedActions & ConfigurationActions.StatusChanged) == ConfigurationActions.StatusChanged)
			{
				SetStatusMessages();
				return;
			}

			if ((e.ExecutedActions & ConfigurationActions.PhysicalRangeChanged) == ConfigurationActions.PhysicalRangeChanged)
			{
				SetStatusMessages();
				return;
			}
			
			if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
			{
				if (sender == SourceChannel)
				{
					SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, ((Channel) sender).Name);
				}
				SetStatusMessages();
				return;
			}

			if ((e.ExecutedActions & ConfigurationActions.DisplaySettingsChanged) == ConfigurationActions.DisplaySettingsChanged)
			{
				ReferenceValueChannel.FireNodeChange(ConfigurationActions.Configured);
			}
		}

		/// <summary>
		/// Any activity or configuration change on a step refreshes the generator status and the
		/// step's own status, then rebuilds the vectors.
		/// </summary>
		protected void OnSequenceStepNodeChanged(Object sender, AcquisitionNodeChangedEventArgs e)
		{
			if ((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged ||
				(e.ExecutedActions & ConfigurationActions.ConfiguredRtInit) == ConfigurationActions.ConfiguredRtInit ||
				(e.ExecutedActions & ConfigurationActions.Configured) == ConfigurationActions.Configured)
			{
				SetStatusMessages();

                if (sender is SequenceControlStep)
                {
                    (sender as SequenceControlStep).SetStatus();
                }

                InitProfileSpecificValues();
			}
		}

		/* ScriptRecordable, cannot yet cope with this type of channel variable */
		public Int32 SourceChannelId
		{
            // Stored as UInt32 with default 0u and returned reinterpreted as Int32, so 0 means no
            // channel.
            get { return (Int32)(UInt32)GetValue(PARAMETER_SOURCE_CHANNEL, 0u); }
			set
			{
				// Setting the ID is the central path for changing the source: it unsubscribes the
				// old channel, resolves and subscribes the new one, stores its name and updates
				// the formulas and limits. It then checks reference-value steps, refreshes status
				// and recomputes, with only the final RecordSetValue recorded as a script step.
				if (value == SourceChannelId) return;

				using (new ScriptRecordingSurpresser())
				{
                    SetOrAddValue(PARAMETER_SOURCE_CHANNEL, (UInt32)value);
					if (Configuration != null)
					{
						if (_sourceChannel != null) _sourceChannel.NodeChanged -= OnInputChannelChanged;
						_sourceChannel = Configuration.GetChannelById(SourceChannelId);
						UpdateInternalChannelParameters();

						if (_sourceChannel != null)
						{
							_sourceChannel.NodeChanged += OnInputChannelChanged;
							SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, _sourceChannel.Name);

							// A reference-value step whose value cannot be read for the new
							// channel, either by throwing ParameterValueInvalidException or by
							// returning null, is reset and its status refreshed.
							foreach (SequenceControlStepReferenceValue stepRef in this.SequenceControlStepArray.StepList.OfType<SequenceControlStepReferenceValue>())
							{
								Byte[] dummy;
								try
								{
									dummy = stepRef.ReferenceValue;
								}
								catch (ParameterValueInvalidException)
								{
									dummy = null;
								}
								if (dummy == null)
								{
									stepRef.ResetReferenceValue();
									stepRef.SetStatus();
								}
							}
						}
						SetStatusMessages();
						InitProfileSpecificValues();
					}
					FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				}

				// Recorded outside the suppressing scope, with the resolved channel object (null
				// when the ID found nothing).
				RecordSetValue(PARAMETER_SOURCE_CHANNEL, _sourceChannel);
			}
		}

		[ScriptRecordable("active")]
		public override Boolean Active
		{
			get
			{
				return base.Active;
			}
			set
			{
				// The reference value channel is always forced to the new state, but a change
				// event is fired only when the generator's own state actually changed.
				var oldActiveState = base.Active;
				base.Active = value;

				using (new ScriptRecordingSurpresser())
				{
					ReferenceValueChannel.Active = value;

					if (oldActiveState == value) return;

					ReferenceValueChannel.FireNodeChange(ConfigurationActions.Configured);
				}
			}
		}

		[ScriptRecordable("loopCount")]
		public override UInt32 LoopCount
		{
			get
			{
				return base.LoopCount;
			}
			set
			{
				// A changed loop count is pushed into the file generator's cycle settings by
				// UpdateInternalChannelParameters.
				var oldLoopCount = base.LoopCount;
				base.LoopCount = value;

				if (oldLoopCount == value) return;

				UpdateInternalChannelParameters();
				ReferenceValueChannel.FireNodeChange(ConfigurationActions.Configured);
			}
		}
        
        
		/// <summary>
		/// An explicitly stored value wins; otherwise the source channel's display minimum is used,
		/// or 0.0 when there is no source channel.
		/// </summary>
		[ScriptRecordable("displayMin")]
		public Double DisplayMin
		{
			get
			{
				if (HasValue("displayMin"))
				{
					return (Double)GetValue("displayMin");
				}

				if (SourceChannel == null)
					return 0.0;

				// Standardvorgabe: Skalengren für Output/Reference vom Input:
				return SourceChannel.DisplayMin;
			}
			set
			{
				if (value.Equals(DisplayMin)) return;

				// Min equal to max would give an empty display range, so it is rejected.
				if (value.Equals(DisplayMax))
				{
					throw new ParameterValueInvalidException(Properties.Resources.MIN_AND_MAX_NOT_EQUAL);
				}

                SetOrAddRecordableValue("displayMin", value);

                InitProfileSpecificValues();
				FireNodeChange(ConfigurationActions.Configured);
			}
		}

		/// <summary>
		/// An explicitly stored value wins; otherwise the source channel's display maximum is used,
		/// or 10.0 when there is no source channel.
		/// </summary>
		[ScriptRecordable("displayMax")]
		public Double DisplayMax
		{
			get
			{
				if (HasValue("displayMax"))
				{
					return (Double)GetValue("displayMax");
				}

				if (SourceChannel == null)
					return 10.0;

				// Standardvorgabe: Skalengren für Output/Reference vom Input:
				return SourceChannel.DisplayMax;
			}
			set
			{
				if (value.Equals(DisplayMax)) return;

				if (value.Equals(DisplayMin))
				{
					throw new ParameterValueInvalidException(Properties.Resources.MIN_AND_MAX_NOT_EQUAL);
				}

                SetOrAddRecordableValue("displayMax", value); 

                InitProfileSpecificValues();
				FireNodeChange(ConfigurationActions.Configured);
			}
		}

		/// <summary>
		/// Only the tolerance and violation formulas that are visible are reported as global
		/// channels, in addition to what the base reports.
		/// </summary>
		public override void GetGlobalChannels(IList list)
		{
			base.GetGlobalChannels(list);

			if (ToleranceLowerFormula.IsVisible())
				list.Add(ToleranceLowerFormula);

			if (ToleranceUpperFormula.IsVisible())
				list.Add(ToleranceUpperFormula);

			if (ViolationTimeFormula.IsVisible())
				list.Add(ViolationTimeFormula);

			if (ViolationCountFormula.IsVisible())
				list.Add(ViolationCountFormula);
		}

		/// <summary>
		/// Inactive generators skip file preparation entirely.
		/// </summary>
		public override void PrepareAcquisition()
		{
			if (! Active) return;

			FileGenerator.PrepareAcquisitionFile();
		}

		/// <summary>
		/// Subclasses fill _timeValues, _referenceValues and the tolerance lists here; it is called
		/// after every parameter, step or source change.
		/// </summary>
		protected abstract void InitProfileSpecificValues();

		/// <summary>
		/// Rebuilds all derived formulas, limits and file-generator settings from the current
		/// parameters, with configuration change notifications suspended until the finally block
		/// resumes them, even on an exception.
		/// </summary>
		private void UpdateInternalChannelParameters()
		{
			try
			{
				Configuration.SuspendConfigurationChange();

				switch(ToleranceMode)
				{
					case ProfileToleranceMode.Fixed:
						// For a reference channel named "Ref" with 10 as tolerance, Fixed mode
						// yields the formulas "Ref" - 10 and "Ref" + 10.
						ToleranceLowerFormula.Formula = string.Format(@"""{0}"" - {1}", ReferenceValueChannel.Name, ToleranceLowerFixed);
						ToleranceUpperFormula.Formula = string.Format(@"""{0}"" + {1}", ReferenceValueChannel.Name, ToleranceUpperFixed);
						break;
					case ProfileToleranceMode.Percentual:
						// Percentual mode scales the reference value: with 0.1 the lower formula
						// becomes "Ref" - "Ref" * 0.1, a band of 10 percent either side when both
						// tolerances are 0.1.
						ToleranceLowerFormula.Formula = string.Format(@"""{0}"" - ""{0}"" * {1}", ReferenceValueChannel.Name, ToleranceLowerPercent);
						ToleranceUpperFormula.Formula = string.Format(@"""{0}"" + ""{0}"" * {1}", ReferenceValueChannel.Name, ToleranceUpperPercent);
						break;
				}

				// The violation time formula refers to its own channel name: while the violation
				// status is set, it adds the time elapsed since the previous sample to its own
				// previous value, with VALID supplying 0 when there is none.
				var violationTimeFormula =
					string.Format(
						@"IF(""{0}""; VALID(""{1}"";0) + TIME(""{0}"") - PREV(TIME(""{0}"")); VALID(""{1}"";0))",
						ViolationStatusChannel.Name,
						ViolationTimeFormula.Name);

				// The violation count rises by one on each rising edge of the violation status and
				// otherwise keeps its previous value.
				var violationCountFormula =
					string.Format(
						@"IF(EDGE_POS(""{0}""); VALID(""{1}"";0)+1; VALID(""{1}"";0))",
						ViolationStatusChannel.Name,
						ViolationCountFormula.Name);
				
				// Both counters are wrapped so that they return to 0 on a falling edge of the time
				// channel.
				this.ViolationTimeFormula.Formula = string.Format(@"IF(EDGE_NEG(""{0}""); 0; {1})", TimeChannel.Name, violationTimeFormula);
				this.ViolationCountFormula.Formula = string.Format(@"IF(EDGE_NEG(""{0}""); 0; {1})", TimeChannel.Name, violationCountFormula);

				// The limits compare the source channel against the tolerance formulas and are
				// active only when a source channel is set.
				this.ToleranceLowerLimit.Active = SourceChannel != null;
				this.ToleranceLowerLimit.SourceChannel = SourceChannel;
				this.ToleranceLowerLimit.ComparisonValue = string.Format("\"{0}\"", ToleranceLowerFormula);

				this.ToleranceUpperLimit.Active = SourceChannel != null;
				this.ToleranceUpperLimit.SourceChannel = SourceChannel;
				this.ToleranceUpperLimit.ComparisonValue = string.Format("\"{0}\"", ToleranceUpperFormula);

				FileGenerator.OutputChannel = ReferenceValueChannel;
				FileGenerator.UseCycleNumber = false;
				// Loop count 0 means endless, so the cycle number is used only for a nonzero
				// count, for example 3 loops gives CycleNumber 3.
				if (LoopCount != 0)
				{
					FileGenerator.UseCycleNumber = true;
					FileGenerator.CycleNumber = LoopCount;
				}

				// Tolerance and reference channels take over the source channel's display range so
				// that all of them plot on the same scale.
				if (SourceChannel != null)
				{
					ToleranceLowerFormula.DisplayMin = SourceChannel.DisplayMin;
					ToleranceLowerFormula.DisplayMax = SourceChannel.DisplayMax;
					ToleranceUpperFormula.DisplayMin = SourceChannel.DisplayMin;
					ToleranceUpperFormula.DisplayMax = SourceChannel.DisplayMax;
					ReferenceValueChannel.DisplayMin = SourceChannel.DisplayMin;
					ReferenceValueChannel.DisplayMax = SourceChannel.DisplayMax;
				}
			}
			finally
			{
				Configuration.ResumeConfigurationChange();
			}
		}

		#region private getters to internal stuff.

		/// <summary>
		/// Each helper getter below scans the children on every access and returns the first child
		/// of the wanted type, throwing ApplicationException when none exists.
		/// </summary>
		public ChannelVariableLoop LoopChannel
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableLoop)
						return node as ChannelVariableLoop;
				}
				throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

		public ChannelVariableTime TimeChannel
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableTime)
						return node as ChannelVariableTime;
				}
				throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

		public ChannelVariableReferenceValue ReferenceValueChannel
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableReferenceValue)
						return node as ChannelVariableReferenceValue;
				}
				throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

		public Channel ViolationStatusChannel
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelVariableViolationStatus)
						return node as Channel;
				}
				throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

		public ChannelFormulaViolationTime ViolationTimeFormula
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelFormulaViolationTime)
						return node as ChannelFormulaViolationTime;
				}
				throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

		public ChannelFormulaViolationCount ViolationCountFormula
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelFormulaViolationCount)
						return node as ChannelFormulaViolationCount;
				}
				throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

		public ChannelFormulaToleranceLower ToleranceLowerFormula
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelFormulaToleranceLower)
						return node as ChannelFormulaToleranceLower;
				}
				throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

		public ChannelFormulaToleranceUpper ToleranceUpperFormula
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is ChannelFormulaToleranceUpper)
						return node as ChannelFormulaToleranceUpper;
				}
				throw new ApplicationException(Properties.Resources.CHANNEL_DOES_NOT_EXIST);
			}
		}

		/// <summary>
		/// Identifies the lower limit by its Less operator; if none exists yet, one is created from
		/// the template and added as a child.
		/// </summary>
		public Limit ToleranceLowerLimit
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is Limit)
					{
						var lim = node as Limit;
						if (lim.ComparisonOperator == ComparisonOperator.Less)
							return lim;
					}
				}

				return CreateToleranceLimit(ComparisonOperator.Less, MessageOutputPlaces.OutputChannel);
			}
		}

		/// <summary>
		/// Identifies the upper limit by its Larger operator, creating it from the template when
		/// missing.
		/// </summary>
		public Limit ToleranceUpperLimit
		{
			get
			{
				foreach (AcquisitionNode node in childList)
				{
					if (node is Limit)
					{
						var lim = node as Limit;
						if (lim.ComparisonOperator == ComparisonOperator.Larger)
							return lim;
					}
				}

				return CreateToleranceLimit(ComparisonOperator.Larger, MessageOutputPlaces.OutputChannel);
			}
		}

		/// <summary>
		/// Lazily binds and configures the file-generator child on first access.
		/// </summary>
		protected FunctionGeneratorFileBase FileGenerator
		{
			get
			{
				if (_internalFgen == null)
					InitFunctionGeneratorFile();

				return _internalFgen;
			}
		}

		/// <summary>
		/// Timestamp vector
		/// </summary>
		public List<Double> TimeValues
		{
			get 
			{
				// While the configuration status is an error or worse, a fresh empty list is
				// returned instead of the computed vector.
				if (ConfigurationStatusType >= StatusType.STATUS_ERROR)
					return new List<double>();

				return _timeValues;
			}
		}

		/// <summary>
		/// Profile values vector
		/// </summary>
		public List<Double> ReferenceValues
		{
			get
			{
				if (ConfigurationStatusType >= StatusType.STATUS_ERROR)
					return new List<double>();

				return _referenceValues;
			}
		}

		/// <summary>
		/// Bottom tolerance values vector
		/// </summary>
		public List<Double> LowerToleranceValues
		{
			get
			{
				if (ConfigurationStatusType >= StatusType.STATUS_ERROR)
					return new List<double>();

				return _lowerToleranceValues;
			}
		}

		/// <summary>
		/// Top tolerance values vector
		/// </summary>
		public List<Double> UpperToleranceValues
		{
			get
			{
				if (ConfigurationStatusType >= StatusType.STATUS_ERROR)
					return new List<double>();

				return _upperToleranceValues;
			}
		}

		/// <summary>
		/// Extends the base map with this class's parameter keys; the stored source channel name
		/// maps to an empty property name. Built only on the first call and then reused.
		/// </summary>
		public override Dictionary<String, String> KnownProperties
		{
			get
			{
				if (! commandListInited)
				{
					commands = new Dictionary<string, string>(base.KnownProperties)
					{ {PARAMETER_SOURCE_CHANNEL, "SourceChannel"},
						{PARAMETER_SOURCE_CHANNEL_NAME, string.Empty},
						{PARAMETER_TOLERANCE_MODE, "ToleranceMode"},
						{PARAMETER_TOLERANCE_LOWER, "ToleranceLowerFixed"},
						{PARAMETER_TOLERANCE_UPPER, "ToleranceUpperFixed"},
						{PARAMETER_TOLERANCE_LOWER_PERCENT, "ToleranceLowerPercent"},
						{PARAMETER_TOLERANCE_UPPER_PERCENT, "ToleranceUpperPercent"},
						{"displayMin", "DisplayMin"},
						{"displayMax", "DisplayMax"}
					};
					commandListInited = true;
				}
				return commands;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Returns an empty string, so no hierarchy script code is produced for this node.
		/// </summary>
		public override string HierarchieToScriptCode()
		{
			return String.Empty;
		}
        /// <summary>
        /// Returns the node's position counted only among siblings of the same runtime type. For
        /// children [A:X, B:Y, C:X] and node C, the raw index 2 is reduced by one for B, giving 1.
        /// </summary>
        protected int GetChildIndex(ProfileGeneratorConfiguration parentObj, ITraversable node)
        {
            int result = 0;
            Type nodeType = node.GetType();
            result = parentObj.GetChildIndex(node);
            if (result > 0)
            {
                for (int i = result - 1; i >= 0; i--)
                {
                    if (parentObj.ChildList[i].GetType().FullName != nodeType.FullName)
                        result--;
                }
            }
            return result;
        }
		/// <summary>
		/// The reference value channel follows the generator's name when it still carries the old
		/// name or none at all.
		/// </summary>
		protected override void GenerateChildNames(string oldParentName, string newParentName)
		{
			base.GenerateChildNames(oldParentName, newParentName);
			if (ReferenceValueChannel.Name == oldParentName || ReferenceValueChannel.Name == String.Empty)
				ReferenceValueChannel.Name = newParentName;

		}
		/// <summary>
		/// Backing lists for the value vectors; this class only creates them and hands them out
		/// through the getters above.
		/// </summary>
		protected List<Double> _timeValues = new List<Double>();
		protected List<Double> _referenceValues = new List<Double>();
		protected List<Double> _lowerToleranceValues = new List<Double>();
		protected List<Double> _upperToleranceValues = new List<Double>();

		#region Getter/Setter

		/* ScriptRecordable, cannot yet cope with this type of channel variable */
		public String SourceChannelName
		{
			// Empty when no channel is resolved; otherwise the stored name is preferred, with the
			// live channel name as fallback.
			get
			{
				if (_sourceChannel == null)
					return String.Empty;

				var name = (String)GetValue(PARAMETER_SOURCE_CHANNEL_NAME, String.Empty);
				if (! String.IsNullOrEmpty(name))
					return name;

				return _sourceChannel.Name;
			}
			set
			{
				if (value == SourceChannelName) return;

				// The name must match a numeric channel in the global channel array; the empty
				// string is the only accepted non-match and clears the source.
				var pin = Configuration.GlobalChannelArray.Cast<Channel>().FirstOrDefault(channel => channel.Name == value && channel.IsNumber());

				if (pin == null && value != string.Empty)
				{
					throw new ParameterValueInvalidException(Properties.Resources.EXCEPTION_CHANNEL_NOT_AVAILABLE);
				}

				// Unsubscribes the old channel here only when it differs, so the SourceChannelId
				// setter below still finds the field to resubscribe.
				if (_sourceChannel != null && _sourceChannel != pin) _sourceChannel.NodeChanged -= OnInputChannelChanged;
				_sourceChannel = pin;
				if (pin != null)
				{
					SourceChannelId = pin.ID;
				}
				else
				{
					SourceChannelId = 0;
					RemoveValue(PARAMETER_SOURCE_CHANNEL_NAME);
				}

				SetStatusMessages();
			}
		}
		/* ScriptRecordable, cannot yet cope with this type of channel variable */
		public String DisplayMinString
		{
			get
			{
				return DisplayMin.ToString();
			}

			set
			{// converter, set as double value:
				Double newValue;
				try
				{
					newValue = Convert.ToDouble(value);
				}
				catch (Exception)
				{
					throw new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT);
				}

				DisplayMin = newValue;
			}
		}
		/* ScriptRecordable, cannot yet cope with this type of channel variable */
		public String DisplayMaxString
		{
			get
			{
				return DisplayMax.ToString();
			}

			set
			{// converter, set as double value:
				Double newValue;
				try
				{
					newValue = Convert.ToDouble(value);
				}
				catch (Exception)
				{
					throw new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT);
				}

				DisplayMax = newValue;
			}
		}
		// must be static (or const, but string not possible:
		public static string LoopCountEndlessString { get { return "0"; } }

		/// <summary>
		/// Shows loop count 0 as the localized endless text, and accepts that text on input by
		/// translating it to "0" before the base parses it.
		/// </summary>
		public override String LoopCountString
		{
			get
			{
				if (LoopCount == 0)
				{
					return Properties.Resources.CONTROL_LOOP_COUNT_ENDLESS;
				}
				return base.LoopCountString;
			}
			/* ScriptRecordable, cannot yet cope with this type of channel variable */
			set
			{
				var newValue = value;
				// Re-entering "0" for an endless loop only fires a change event instead of setting
				// the same count again.
				if (LoopCount == 0 && String.CompareOrdinal(newValue, LoopCountEndlessString) == 0)
				{
					FireNodeChange(ConfigurationActions.Configured);
					return;
				}

				if (String.CompareOrdinal(newValue, Properties.Resources.CONTROL_LOOP_COUNT_ENDLESS) == 0)
				{
					newValue = LoopCountEndlessString;
				}

				base.LoopCountString = newValue;
			}
		}

		/// <summary>
		/// Physical unit of the source channel, or empty when there is none; used as the unit of
		/// fixed tolerances.
		/// </summary>
		internal String SourceChannelUnit
		{
			get
			{
				if (SourceChannel == null)
					return string.Empty;

				return SourceChannel.PhysicalUnit;
			}
		}
		/* ScriptRecordable, cannot yet cope with this type of channel variable */
		public String ToleranceLowerString
		{
			// Fixed mode shows the absolute value; Percentual mode shows the stored fraction as
			// percent, so 0.1 appears as 10.
			get
			{
				switch (ToleranceMode)
				{
					case ProfileToleranceMode.Fixed:
						return ToleranceLowerFixed.ToString();
					case ProfileToleranceMode.Percentual:
						return (ToleranceLowerPercent * 100).ToString();
					default: 
						throw new ApplicationException("ProfileToleranceMode not defined");	
				}
			}
			set
			{
				if (value == ToleranceLowerString) return;

				switch (ToleranceMode)
				{
					case ProfileToleranceMode.Fixed:
						Double newFixedValue;

						try
						{	// convert here using a culture:
							// Parsed with the current culture's number format, so the decimal
							// separator depends on the user settings.
							newFixedValue = Convert.ToDouble(value, CultureInfo.CurrentCulture.NumberFormat);
						}
						catch
						{
							throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
						}

						ToleranceLowerFixed = newFixedValue;
						break;
					case ProfileToleranceMode.Percentual:
						// Percent input is parsed into a percent value, checked against 0 to 100
						// and stored as a fraction: "10" becomes 0.1.
						var newPercentValue = new ValueWithUnit(value, PhysicalDimensionTypes.Percent).Value;
						if (newPercentValue < percentToleranceMin.Value || newPercentValue > percentToleranceMax.Value)
						{
							throw new ParameterValueInvalidException(
								String.Format(Properties.Resources.VALUE_OUT_OF_RANGE, percentToleranceMin, percentToleranceMax));
						}

						ToleranceLowerPercent = newPercentValue/100.0;
						break;
				}
			}
		}

		/// <summary>
		/// Bounds for percent tolerance input, also formatted into the range error message.
		/// </summary>
		private readonly ValueWithUnit percentToleranceMin = new ValueWithUnit(0.0, PhysicalDimensionTypes.Percent);
		private readonly ValueWithUnit percentToleranceMax = new ValueWithUnit(100.0, PhysicalDimensionTypes.Percent);
		/* ScriptRecordable, cannot yet cope with this type of channel variable */
		public String ToleranceUpperString
		{
			get
			{
				switch (ToleranceMode)
				{
					case ProfileToleranceMode.Fixed:
						return ToleranceUpperFixed.ToString();
					case ProfileToleranceMode.Percentual:
						return (ToleranceUpperPercent * 100).ToString();
					default:
						throw new ApplicationException("ProfileToleranceMode not defined");
				}
			}
			set
			{
				if (value == ToleranceUpperString) return;

				switch (ToleranceMode)
				{
					case ProfileToleranceMode.Fixed:
						Double newFixedValue;

						try
						{	// convert here using a culture:
							newFixedValue = Convert.ToDouble(value, CultureInfo.CurrentCulture.NumberFormat);
						}
						catch
						{
							throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
						}

						ToleranceUpperFixed = newFixedValue;
						break;
					case ProfileToleranceMode.Percentual:
						var newPercentValue = new ValueWithUnit(value, PhysicalDimensionTypes.Percent).Value;
						if (newPercentValue < percentToleranceMin.Value || newPercentValue > percentToleranceMax.Value)
						{
							throw new ParameterValueInvalidException(
								String.Format(Properties.Resources.VALUE_OUT_OF_RANGE, percentToleranceMin, percentToleranceMax));
						}

						ToleranceUpperPercent = newPercentValue/100.0;
						break;
				}
			}
		}
		/* ScriptRecordable, cannot yet cope with this type of channel variable */
		public Int32 ToleranceModeInteger
		{
			get
			{
				return (Int32)ToleranceMode;
			}
			set
			{
				if (ToleranceModeInteger == value)
					return;

				ToleranceMode = (ProfileToleranceMode) value;
			}
		}

		/// <summary>
		/// Unit shown next to the tolerance input: the source channel unit in Fixed mode, "%" in
		/// Percentual mode, empty otherwise.
		/// </summary>
		public String ToleranceUnit
		{
			get
			{
				switch (ToleranceMode)
				{
					case ProfileToleranceMode.Fixed:
						return SourceChannelUnit;
					case ProfileToleranceMode.Percentual:
						return "%";
					default:
						return String.Empty;
				}
			}
		}
		
		#endregion
		#endregion
	}
}
