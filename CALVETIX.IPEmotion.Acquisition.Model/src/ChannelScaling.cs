/*
 * Keeps a FLOAT64 calculation channel tied to one source channel, whose ID is stored in the node's
 * parameter values. Setting the source by ID, by channel object or by name always ends in
 * SourceChannelId, which stores the ID and calls InitChannelById. That method resolves the
 * channel, subscribes to its NodeChanged event and stores its name. When the source is deleted,
 * OnChannelChanged records a broken link and clears the ID, and ResolveBrokenLink can later
 * restore it. SetStatus shows a warning while no ID is set, and the class also produces VBScript
 * recording text, paste and delete handling and cross-reference entries.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
	using System;
	using System.Drawing;
	using System.Collections.Generic;
	using CALVETIX.Shared.Types;
	using CALVETIX.Shared;
	using CALVETIX.Shared.Base;
	using CALVETIX.Shared.Base.ErrorHandling;
	using CALVETIX.Shared.Model;
	using CALVETIX.IPEmotion.Model;
	using CALVETIX.IPEmotion.Acquisition.Model.Properties;
	using CALVETIX.IPEmotion.Acquisition.MalApi;
	using CALVETIX.IPEmotion.Acquisition.MalPool;
	using CALVETIX.Shared.SensorDatabase;
	using CALVETIX.Acquisition.Model;


	public class ChannelScaling : ChannelCalculation
	{
		/// <summary>
		/// Resolved source channel, kept in step with the stored ID by InitChannelById and cleared
		/// by UnregisterEvents; while it is non-null this object is subscribed to its NodeChanged
		/// event.
		/// </summary>
		private Channel sourceChannel;
		/// <summary>
		/// Parameter keys for the source ID and name; EditPaste reads the stored name back to find
		/// the source again.
		/// </summary>
		public const string PARAMETER_CHANNEL_ID = "channelId";
		public const string PARAMETER_CHANNEL_NAME = "channelName";

		public ChannelScaling()
			: base()
		{
		}
		public ChannelScaling(IDServer idServer)
			: base(idServer)
		{
		}

		~ChannelScaling()
		{
			UnregisterEvents();
		}
		public override Bitmap Symbol
		{
			get { return CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.Scaling16; }
		}
		/// <summary>
		/// Unsubscribes from the current source and forgets it, and does nothing when no source is
		/// set; the stored ID parameter is left unchanged.
		/// </summary>
		public void UnregisterEvents()
		{
			if (sourceChannel != null)
			{
				sourceChannel.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnChannelChanged);
				sourceChannel = null;
			}
		}
		public override GroupType GetGroup()
		{
			return GroupType.Scaling;
		}

		/// <summary>
		/// After the base paste, the copied node's stored channel name is assigned to
		/// CalculationInstruction, which looks the channel up by name in this configuration; any
		/// exception is only traced as a warning, so the paste itself still completes.
		/// </summary>
		public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
		{
			base.EditPaste(sourceNode, insertIndex);
			ChannelScaling source = sourceNode as ChannelScaling;
			if (source == null)
			{
				return;
			}
			try
			{
				CalculationInstruction = (String)sourceNode.GetValue(PARAMETER_CHANNEL_NAME, String.Empty);
			}
			catch (Exception ex)
			{
				IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-Scaling {0}: {1}", Name, ex.ToString());
			}
		}

		/// <summary>
		/// Removal goes through the parent ScalingConfiguration; a node without such a parent is
		/// left in place.
		/// </summary>
		public override void EditDelete()
		{
			ScalingConfiguration dir = parent as ScalingConfiguration;
			if (dir == null)
			{
				return;
			}

			dir.DeleteScaling(this);
		}

		public override bool CanDelete()
		{
			return true;
		}

		public override AcquisitionNodeType AcquisitionNodeType
		{
			get { return AcquisitionNodeType.NODE_TYPE_CHANNEL_SCALING; }
		}
		public override AcquisitionNodeGroups AcquisitionNodeGroup
		{
			get { return AcquisitionNodeGroups.Calculation; }
		}
		public override string DefaultName
		{
			get { return Resources.SCALING; }
		}
		public override bool HasOwnSampleRate()
		{
			return true;
		}
		public override bool IsReadOnlyMember(String fieldName)
		{
			return false;
		}
		public override DataType DataType
		{
			get { return DataType.FLOAT64; }
			set { }	// Nothing, because it could never be changed!
		}

		public override void Optimize()
		{
			// Never runs slower than the source channel. For example, SampleRate 100 with a source
			// at 1000 sets 1000. Without a source there is nothing to adapt.
			if (sourceChannel == null)
			{
				return;
			}
			double sampleRateValue = Math.Max(SampleRate, sourceChannel.SampleRateValue);
			// Status information is added only when the rate actually changes, so repeated calls
			// stay quiet.
			if (sampleRateValue != SampleRateValue)
			{
				AddStatusInformation(string.Format("Opt: Sample rate adapted"));
				SampleRateValue = sampleRateValue;
			}
		}

		/// <summary>
		/// Reads 0 when no ID is stored, and 0 means no source. A changed nonzero ID is resolved
		/// through InitChannelById, while 0 unsubscribes. The script recorder then logs a
		/// SourceChannel assignment with whatever channel is resolved afterwards. The node-change
		/// notification at the end fires even when the value was unchanged.
		/// </summary>
		public int SourceChannelId
		{
			get { return (int)GetValue(PARAMETER_CHANNEL_ID, 0); }
			set
			{
				if (value != SourceChannelId)
				{
					SetOrAddValue(PARAMETER_CHANNEL_ID, value);
					if (value != 0)
					{
						InitChannelById();
					}
					else
					{
						UnregisterEvents();
					}

					if (ScriptRecorder.RecorderActive)
					{
						string code = RecordSetParameter("SourceChannel", sourceChannel);

						if (code != string.Empty)
						{
							ScriptRecorder.AddScriptCode(code);
						}
					}
				}
				FireNodeChange(ConfigurationActions.Configured | ConfigurationActions.OnlineView | ConfigurationActions.RtInit);
			}
		}

		/// <summary>
		/// The early return skips work when the same channel is assigned again; null maps to ID 0,
		/// which clears the source.
		/// </summary>
		public Channel SourceChannel
		{
			get { return sourceChannel; }
			set
			{
				if (sourceChannel == value)
				{
					return;
				}
				SourceChannelId = value == null ? 0 : value.ID;
			}
		}
		// 
		// implement abstract Channel as it is needed by some GUI-Dialogs
		// 
		public override string CalculationInstruction
		{
			get
			{
				if (sourceChannel == null)
				{
					return String.Empty;
				}
				return sourceChannel.Name;
			}
			set
			{
				if (Configuration != null)
				{
					SourceChannel = Configuration.GetChannelByIdAndName(0, value, null);
					SetStatus();
				}
			}
		}

		/// <summary>
		/// Only the ID and name are stored as values, so the channel object is resolved here before
		/// the status is computed.
		/// </summary>
		public override void InitAfterLoad()
		{
			base.InitAfterLoad();

			InitChannelById();
			SetStatus();
		}
		/// <summary>
		/// Needs a Configuration, otherwise it does nothing. It rebuilds the template on every call
		/// and then looks up the stored ID. Only when a different channel is found does it move the
		/// subscription, rewrite the ID and name, and fire ConfiguredRtInit. Configuration-change
		/// notifications are suspended around these steps and resumed in the finally block even if
		/// a step throws. An ID that is not found leaves the previous source in place.
		/// </summary>
		public void InitChannelById()
		{
			Channel channel = null;
			if (Configuration != null)
			{
				CreateTemplate();
				channel = Configuration.GetChannelById(SourceChannelId);
				if (channel != null &&
				    sourceChannel != channel)
				{
					try
					{
						Configuration.SuspendConfigurationChange();
						if (sourceChannel != null)
						{
							sourceChannel.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnChannelChanged);
						}

						sourceChannel = channel;
						SetOrAddValue(PARAMETER_CHANNEL_ID, sourceChannel.ID);
						sourceChannel.NodeChanged += new AcquisitionNodeChangedEventHandler(OnChannelChanged);
						// Storing the name here keeps it available for EditPaste, which resolves
						// the source by name.
						SetOrAddValue(PARAMETER_CHANNEL_NAME, sourceChannel.Name);
						FireNodeChange(ConfigurationActions.ConfiguredRtInit);
					}
					finally
					{
						Configuration.ResumeConfigurationChange();
					}
				}
				SetStatus();
			}
		}


		/// <summary>
		/// Replaces MalTemplate with a new one holding a single Icp sensor mode with the fixed
		/// range limits below and a single string property "Name".
		/// </summary>
		private void CreateTemplate()
		{
			MalTemplate = new MalTemplate();
			MalSensorMode newMode = new MalSensorMode();
			newMode.Mode = SensorMode.Icp;
			newMode.MinValueMin = -1e6;
			newMode.MaxValueMin = -10;
			newMode.MinValueMax = 10;
			newMode.MaxValueMax = 1e6;
			MalTemplate.AddSensorMode(newMode);
			MalTemplate.Init(new MalDescription());

			MalPropertyString name = new MalPropertyString();
			name.Name = "Name";
			MalTemplate.AddProperty(name);

			MalTemplate.BuildRuntimeData(new MalClassList());
		}

		/// <summary>
		/// Depends only on the stored ID, not on whether a channel was resolved: ID 0 gives the
		/// NO_SOURCE_CHANNEL warning, and any other ID clears the status.
		/// </summary>
		public void SetStatus()
		{
			if (SourceChannelId == 0)
			{
				SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name,
				                                                       Properties.Resources.NO_SOURCE_CHANNEL, this));
			}
			else
			{
				SetConfigurationStatusInfo(null);
			}
		}

		/// <summary>
		/// Name, reference and global/local changes are ignored. The deletion check comes after the
		/// name and reference checks, so an event that also carries one of those flags returns
		/// before the deletion is handled. On deletion the link is recorded as broken, and then the
		/// ID is reset to 0, which also unsubscribes.
		/// </summary>
		private void OnChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
		{
			if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
			{
				return;
			}
			if ((e.ExecutedActions & ConfigurationActions.ReferenceChanged) == ConfigurationActions.ReferenceChanged)
			{
				return;
			}
			if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted)
			{
				// This has to run before the reset, because it takes the ID that is about to be
				// cleared.
				AcquisitionNode.AddBrokenLink(this, SourceChannelId, null);
				SourceChannelId = 0;
				sourceChannel = null;
				SetStatus();
				return;
			}
			// 
			// handle GlobalLocalChanged
			// 
			if ((e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
			{
				return;
			}
		}

		/// <summary>
		/// Only Channel nodes are accepted; assigning the node's ID resolves the channel again and
		/// subscribes to it once more.
		/// </summary>
		protected override void ResolveBrokenLink(IpeMotionNode node, object extraInfo)
		{
			if (!(node is Channel))
			{
				return;
			}
			SourceChannelId = node.ID;
			SetStatus();
		}

		/// <summary>
		/// Compares by reference with the resolved source, so passing null returns true when no
		/// source is resolved.
		/// </summary>
		public bool IsChannelIncluded(Channel channel)
		{
			return sourceChannel == channel;
		}
		/// <summary>
		/// After the base setup, a scaling without a source ID is marked as having no actual value.
		/// </summary>
		public override void InitAcquisition(MemoryMappedFile onlineDataMmf, ref int onlineDataMmfSize)
		{
			base.InitAcquisition(onlineDataMmf, ref onlineDataMmfSize);
			if (SourceChannelId == 0)
			{
				hasActualValue = false;
				noActualValueReason = Properties.Resources.NO_VALUE;
			}
		}

		/// <summary>
		/// Built once and cached in static fields shared by all instances. It copies the base
		/// properties, sets the listed inherited keys to an empty string and adds SourceChannel
		/// mapped to itself.
		/// </summary>
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				if (commandListInited == false)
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
					commands[PARAMETER_NO_VALUE_VALUE] = string.Empty;
					commands[PARAMETER_DATA_SIZE_MAX] = string.Empty;
					commands[PARAMETER_NO_VALUE_VALUE] = string.Empty;
					commands[PARAMETER_DATA_DIRECTION] = string.Empty;
					commands[PARAMETER_MEASURE_POINT] = string.Empty;
					commands[PARAMETER_MEASURE_POINT_GROUP] = string.Empty;
					commands[PARAMETER_SPECIAL_TASK] = string.Empty;
					commands[PARAMETER_START_VALUE_STATUS] = string.Empty;
					commands[PARAMETER_START_VALUE] = string.Empty;
					commands[PARAMETER_TEDS_ID] = string.Empty;
					commands[PARAMETER_OUTPUT_LEVEL] = string.Empty;
					commands["UseNoValueValueAsDefaultValue"] = string.Empty;

					commands.Add("SourceChannel", "SourceChannel");
					commandListInited = true;
				}
				return commands;
			}
		}
		private static Dictionary<string, string> commands;
		private static bool commandListInited = false;

		/// <summary>
		/// Only VBScript produces text: the parent's path plus ".ScalingChannels.Item(idx)". For
		/// example, index 2 under parent path P gives "P.ScalingChannels.Item(2)". The result is
		/// empty when there is no parent, the language is different or the parent's path is empty.
		/// </summary>
		public override string HierarchieToScriptCode()
		{
			string hierarchie = string.Empty;
			IParamObject parent = Parent;
			if (parent != null)
			{
				int idx = parent.GetChildIndex(this);
				switch (ScriptRecorder.Language)
				{
					case ScriptLanguage.VBScript:
						hierarchie = parent.HierarchieToScriptCode();
						if (hierarchie.Length > 0)
						{
							hierarchie = hierarchie + ".ScalingChannels.Item(" + idx + ")";
						}
						break;
				}
			}
			return hierarchie;
		}

		/// <summary>
		/// SetInterpolationTable puts the first and last table rows into InitInterpolationTable and
		/// emits one AddInterpolationPoint for each inner row; with 4 rows, rows 0 and 3 go into
		/// the init call and rows 1 and 2 are added. SetVerbalTable clears the table, sets
		/// DefaultText to the quoted text or Nothing, and adds one entry per verbal table element.
		/// Any other command yields an empty string.
		/// </summary>
		[ToBeDone("JU", "JU", "Implementation fehlt evtl. noch!")]
		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			string str;
			IScalingCalculatorChannelSettings IScsc;
			int i, anz;

			switch (command)
			{
				case "SetInterpolationTable":
					{
						IScsc = (IScalingCalculatorChannelSettings)parameter[0];
						// Length of a two-dimensional array counts every element, so dividing by 2
						// gives the row count for two columns.
						anz = IScsc.LinearizationValues.Length / 2;
						str = "Set x = " + hier + ".InitInterpolationTable(" +
							IScsc.LinearizationValues[0, 0] + ", " +
							IScsc.LinearizationValues[0, 1] + ", " +
							IScsc.LinearizationValues[anz - 1, 0] + ", " +
							IScsc.LinearizationValues[anz - 1, 1] + ")";

						for (i = 1; i < anz - 1; i++)
						{
							str = str + "\r\ny = x.AddInterpolationPoint(" + IScsc.LinearizationValues[i, 0] + ", " + IScsc.LinearizationValues[i, 1] + ")";
						}
						return str;
					}
				case "SetVerbalTable":
					{
						IVTabRangeEntry vre;

						IScsc = (IScalingCalculatorChannelSettings)parameter[0];
						anz = IScsc.VerbalTable.Length;
						str = "Set vtab = " + hier + ".VerbalTable\r\nCall vtab.ClearVerbalTable()";
						if (IScsc.DefaultText != null)
						{
							str = str + "\r\nvtab.DefaultText = \"" + IScsc.DefaultText + "\"";
						}
						else
						{
							str = str + "\r\nvtab.DefaultText = Nothing";
						}
						for (i = 0; i < anz; i++)
						{
							vre = IScsc.VerbalTable[i];
							str = str + "\r\n" + "y = vtab.AddVerbalTableEntry(" + vre.SensorMin + ", " + vre.SensorMax + ", \"" + vre.DisplayText + "\")";
						}
						return str;
					}
			}
			return string.Empty;
		}

		/// <summary>
		/// Clears the other selections in the tree and channel grid, then selects the
		/// ScalingConfiguration and this node; returns -1 when there is no Configuration.
		/// </summary>
		public override int SelectNode()
		{
			if (Configuration == null)
			{
				return -1;
			}
			Configuration.UnselectInAcquisitionTree();
			Configuration.CalculationConfiguration.UnselectInChannelGrid();
			Configuration.CalculationConfiguration.ScalingConfiguration.Selected = true;
			Selected = true;
			FireNodeChange(ConfigurationActions.StatusChanged);
			return 2; // Change tree and grid node
		}
		/// <summary>
		/// Adds one Scaling cross reference to each entry whose source channel is this node's
		/// resolved source, then lets the base class add its own entries.
		/// </summary>
		public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
		{
			foreach (ChannelCrossReference channelCrossReference in channelCrossReferenceList)
			{
				if (IsChannelIncluded(channelCrossReference.SourceChannel))
				{
					CrossReference crossReference = new CrossReference();
					crossReference.TargetNode = this;
					crossReference.Type = Resources.SCALING;
					crossReference.Task = Resources.SCALING;

					channelCrossReference.AddCrossReference(crossReference);
				}
			}

			base.BuildChannelCrossReference(channelCrossReferenceList);
		}
	}
}
