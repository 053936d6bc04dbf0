/*
 * Container node that owns all classifications of an acquisition configuration. It creates new
 * classifications by loading a per-type XML template, giving them fresh IDs, a unique default name
 * and derived trigger names, and inserting them while macro recording is paused, so only one add
 * command is recorded. Deletion records the command first, then removes and signals each channel
 * and finally the classification itself. Paste and clear reuse these two paths, and the macro
 * translator maps each classification class to its VBScript add method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.Shared.Model;
using System.IO;
using CALVETIX.Shared;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public class ClassificationConfiguration : AcquisitionNode
	{
		/// <summary>
		/// Static, lazily created empty map shared by every instance; this node records no
		/// properties.
		/// </summary>
		private static Dictionary<String, String> commands;
		private static Boolean commandListInited = false;

		#region AcquisitionNode
		public override AcquisitionNodeType AcquisitionNodeType
		{
			get
			{
				return AcquisitionNodeType.NODE_TYPE_CLASSIFICATION_CONFIGURATION;
			}
		}
		#endregion

		#region MalNode

		#region Node
		/// <summary>
		/// The Name of the Node.
		/// </summary>
		public override String Name
		{
			get
			{
				return Properties.Resources.CONFIGURATION_CLASSIFICATION;
			}
		}

		/// <summary>
		/// The container itself can never be deleted.
		/// </summary>
		public override Boolean CanDelete()
		{
			return false;
		}
		#endregion

		#region ParamObject

		public override int ShownInSetupTree()
		{
			return 14;
		}

		/// <summary>
		/// Builds a new filtered list on every access, so callers get a snapshot. Its Count is used
		/// as the append position for new classifications.
		/// </summary>
		public System.Collections.IList ClassificationArray
		{
			get
			{
				List<Classification> configs = new List<Classification>();
				foreach (Object child in childList)
				{
					if (child is Classification)
					{
						configs.Add(child as Classification);
					}
				}
				return configs;
			}
		}

		/// <summary>
		/// Returns the first classification whose name matches by String.Compare, which is
		/// case-sensitive, or null when none does.
		/// </summary>
		private Classification FindClassification(String name)
		{
			foreach (Classification c in ClassificationArray)
			{
				if (String.Compare(name, c.Name) == 0)
				{
					return c;
				}
			}

			return null;
		}

		#endregion ParamObject

		#endregion

		public Classification InsertNewClassification(ClassingType classificationType, int insertIndex)
		{
			// The template file name is appended to the configured template folder.
			String classificationListPath = ApplicationSettings.TemplatePath;
			String name = String.Empty;
			// An unlisted type leaves the path as the bare folder and the name empty; File.Exists
			// is false for a folder, so the method then returns null.
			switch (classificationType)
			{
				case ClassingType.RandomSampleCount:
					classificationListPath += "ClassificationRandomSample.xml";
					name = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.CLASSIFICATION_RANDOM_SAMPLE_COUNT;
					break;
				case ClassingType.VonNachCount:
					classificationListPath += "ClassificationTransitionMatrix.xml";
					name = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.CLASSIFICATION_TRANSITION_MATRIX;
					break;
				case ClassingType.VonBisCount:
					classificationListPath += "ClassificationEdgeCounting.xml";
					name = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.CLASSIFICATION_EDGE_COUNTING;
					break;
				case ClassingType.LevelCrossingCount:
					classificationListPath += "ClassificationLevelCrossing.xml";
					name = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.CLASSIFICATION_LEVEL_CROSSING;
					break;
				case ClassingType.Rainflow:
					classificationListPath += "ClassificationRainflow.xml";
					name = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.CLASSIFICATION_RAINFLOW;
					break;
				case ClassingType.TimeAtLevel:
					classificationListPath += "ClassificationTimeAtLevel.xml";
					name = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.CLASSIFICATION_TIME_AT_LEVEL;
					break;
				case ClassingType.RandomSampleCountCompound:
					classificationListPath += "ClassificationCompoundRandomSample.xml";
					name = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.CLASSIFICATION_SAMPLE_COUNT_COMPOUND;
					break;
				case ClassingType.TimeAtLevelCompound:
					classificationListPath += "ClassificationCompoundTimeAtLevel.xml";
					name = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.CLASSIFICATION_TIME_AT_LEVEL_COMPOUND;
					break;
			}

			// Returns null when the template file is missing, before anything is changed or
			// recorded.
			if (!File.Exists(classificationListPath))
			{
				return null;
			}

			XmlModelReader reader = new XmlModelReader(classificationListPath, AcquisitionConfiguration.ModelVersion);
			Classification configuration = (Classification)reader.Read(AcquisitionConfiguration.Factory);
			// Recording is switched off while the template is wired up, so the property changes
			// below are not recorded one by one; finally restores the previous state even if setup
			// throws.
			bool recorderActive = ScriptRecorder.RecorderActive;
			try
			{
				ScriptRecorder.RecorderActive = false;
				// Assigns IDs from this document's ID server, so the loaded template does not keep
				// the IDs it had in its own file.
				configuration.InitId(documentIdServer);
				// Selection moves to the new node. The new classification is not yet a child when
				// the loop deselects the others, so its own selection stays set.
				Selected = false;
				configuration.Selected = true;

				configuration.Parent = this;
				foreach (Classification listConfiguration in ClassificationArray)
				{
					listConfiguration.Selected = false;
				}
				InsertChildAt(insertIndex, configuration);

				// create default name
				int count = 1;
				String defaultName = null;
				do
				{
					defaultName = String.Format("{0}-{1}", name, count);
					count++;
				} while (FindClassification(defaultName) != null);
				configuration.Name = defaultName;

				// create default name for trigger channels
				ChannelFormulaTriggerStart triggerStart = configuration.TriggerStart;
				// Each trigger's template name gets the classification name appended, keeping
				// trigger names tied to their classification.
				triggerStart.Name = triggerStart.Name + "-" + configuration.Name;
				ChannelFormulaTriggerStop triggerStop = configuration.TriggerStop;
				triggerStop.Name = triggerStop.Name + "-" + configuration.Name;
				ChannelFormulaTriggerHold triggerHold = configuration.TriggerHold;
				triggerHold.Name = triggerHold.Name + "-" + configuration.Name;

				configuration.SetStatusMessages();
				configuration.FireNodeChange(ConfigurationActions.Created);
			}
			finally
			{
				ScriptRecorder.RecorderActive = recorderActive;
			}

			Object[] parameter = new Object[] { configuration };
			// Recorded after recording is restored, as a single AddClassification command for the
			// whole creation.
			RecordCommand("AddClassification", parameter);

			return configuration;
		}

		/// <summary>
		/// Tests run in this order and anything unmatched, including a non-classification object,
		/// maps to VonNachCount.
		/// </summary>
		private static ClassingType GetClassingType(Object classification)
		{
			if (classification is ClassificationRandomSample)
			{
				return ClassingType.RandomSampleCount;
			}
			if (classification is ClassificationCompoundRandomSample)
			{
				return ClassingType.RandomSampleCountCompound;
			}
			if (classification is ClassificationTimeAtLevel)
			{
				return ClassingType.TimeAtLevel;
			}
			if (classification is ClassificationCompoundTimeAtLevel)
			{
				return ClassingType.TimeAtLevelCompound;
			}
			if (classification is ClassificationEdgeCounting)
			{
				return ClassingType.VonBisCount;
			}
			if (classification is ClassificationLevelCrossing)
			{
				return ClassingType.LevelCrossingCount;
			}
			if (classification is ClassificationRainflow)
			{
				return ClassingType.Rainflow;
			}

			return ClassingType.VonNachCount;
		}

		public ClassificationRandomSample AddClassificationSampleCount()
		{
			// Each Add method appends at the end of the list; the cast is null when the template
			// is missing.
			return (ClassificationRandomSample)InsertNewClassification(ClassingType.RandomSampleCount, ClassificationArray.Count);
		}

        public ClassificationCompound AddClassificationCompoundSampleCount()
        {
            return (ClassificationCompound)InsertNewClassification(ClassingType.RandomSampleCountCompound, ClassificationArray.Count);
        }

		public Classification AddClassificationTimeAtLevel()
		{
            return InsertNewClassification(ClassingType.TimeAtLevel, ClassificationArray.Count);
		}

        public ClassificationCompound AddClassificationCompoundTimeAtLevel()
        {
            return (ClassificationCompound)InsertNewClassification(ClassingType.TimeAtLevelCompound, ClassificationArray.Count);
        }

		public ClassificationRainflow AddClassificationRainflow()
		{
			return (ClassificationRainflow)InsertNewClassification(ClassingType.Rainflow, ClassificationArray.Count);
		}
        
        public Classification AddClassificationLevelCrossing()
		{
            return InsertNewClassification(ClassingType.LevelCrossingCount, ClassificationArray.Count);
		}
		
		public Classification AddClassificationTransistionMatrix()
		{
            return InsertNewClassification(ClassingType.VonNachCount, ClassificationArray.Count);
		}

        public Classification AddClassificationEdgeCounting()
        {
            return InsertNewClassification(ClassingType.VonBisCount, ClassificationArray.Count);
        }

		/// <summary>
		/// Does nothing when the reference is not found. Only the first match is handled, and the
		/// loop stops.
		/// </summary>
		public void DeleteClassification(Classification deleteClassification)
		{
			for (int index = 0; index < ClassificationArray.Count; index++)
			{
				Classification classification = (Classification)ClassificationArray[index];
				if (ReferenceEquals(deleteClassification, classification))
				{
					// record command
					Object[] parameter = new Object[] { classification };
					// Recorded before removal, so the classification's script path can still find
					// its index under this parent.
					RecordCommand("DeleteClassification", parameter);

					// Channels are removed from the last one back, so RemoveChildAt never shifts
					// an index that is still to be visited.
					for (int i = deleteClassification.ClassificationChannelArray.ChannelList.Count - 1; i >= 0; i--)
					{
						ClassificationChannel channel = (ClassificationChannel)deleteClassification.ClassificationChannelArray.ChannelList[i];
						channel.ResetEvents();
						channel.FireNodeChange(ConfigurationActions.Deleted);
						deleteClassification.ClassificationChannelArray.RemoveChildAt(i);
					}
					deleteClassification.FireNodeChange(ConfigurationActions.Deleted);

					RemoveChildAt(index);

					FireNodeChange(ConfigurationActions.Deleted);
                    // A status-changed event is raised as well when the removed classification had
                    // a non-OK status.
                    if (deleteClassification.ConfigurationStatusType != StatusType.STATUS_OK)
                        FireNodeChange(ConfigurationActions.StatusChanged);
                    Selected = true;
					break;
				}
			}
		}
		
		#region constructor
		public ClassificationConfiguration()
		{
		}

		public ClassificationConfiguration(IDServer idServer)
			: base(idServer)
		{
		}
		#endregion constructor

		#region editing
		public override bool CanPaste(GroupType group)
		{
			// Pasting is refused while an acquisition is running.
			if (Configuration.IsAcquisitionRunning())
			{
				return false;
			}
			return group == GroupType.Classification;
		}

		public override void EditPaste(IpeMotionNode sourceNode, Int32 insertIndex)
		{
			GroupType group = sourceNode.GetGroup();
			if (group != GroupType.Classification)
			{
				return;
			}

			// A node of the source's type is created from the template first, then takes the
			// source's settings through its own EditPaste.
			ClassingType classingType = GetClassingType(sourceNode);
			Classification newConfiguration = InsertNewClassification(classingType, insertIndex);
			newConfiguration.EditPaste(sourceNode, -1);
			newConfiguration.Selected = true;
		}

		public override void EditClear()
		{
			// Works from the end so each removal leaves lower indices intact.
			for (int index = childList.Count -1; index >= 0; index--)
			{
				DeleteClassification(childList[index] as Classification);
			}
		}
		#endregion

		#region IMacroRecording methods

		/// <summary>
		/// Gets the hierarchic path to the fully qualified classification configuration node, from which this script is called.
		/// </summary>
		/// <returns>fully qualified name</returns>
		public override String HierarchieToScriptCode()
		{
			String strCodePrefix = String.Empty;
			IParamObject parentNode = Parent;
			if (parentNode != null)
			{
				ScriptLanguage acqControlScriptLanguage = ScriptRecorder.Language;
				switch (acqControlScriptLanguage)
				{
					case ScriptLanguage.VBScript:
						strCodePrefix = ((IMacroRecording)parentNode).HierarchieToScriptCode();
						if (strCodePrefix.Length > 0)
						{
							// Example: a parent path "A" gives "A.ClassificationConfiguration"; no
							// parent, an empty parent path or a language other than VBScript gives
							// an empty string.
							strCodePrefix += ".ClassificationConfiguration";
						}
						break;
				}
			}

			return strCodePrefix;
		}

		/// <summary>
		/// Converts this node and its children into macro code.
		/// </summary>
		/// <returns>The generated VBScript string</returns>
		protected override String CommandToVBScriptCode(String command, Object[] parameter, String hier)
		{
			string code = string.Empty;
			switch (command)
			{
				case "AddClassification":
					string methodName = "";
					// parameter[0] is the added classification; its class picks the VBScript add
					// method, and with no method name no code is emitted.
					ClassingType classingType = GetClassingType(parameter[0]);
					switch (classingType)
					{
						case ClassingType.RandomSampleCount:
							methodName = "AddSampleCountClassification";
							break;
						case ClassingType.VonNachCount:
							methodName = "AddTransitionMatrixClassification";
							break;
						case ClassingType.VonBisCount:
							methodName = "AddEdgeCountingClassification";
							break;
						case ClassingType.LevelCrossingCount:
							methodName = "AddLevelCrossingClassification";
							break;
						case ClassingType.Rainflow:
							methodName = "AddRainflowClassification";
							break;
						case ClassingType.TimeAtLevel:
							methodName = "AddTimeAtLevelClassification";
							break;
						case ClassingType.RandomSampleCountCompound:
							methodName = "AddCompoundSampleCountClassification";
							break;
						case ClassingType.TimeAtLevelCompound:
							methodName = "AddCompoundTimeAtLevelClassification";
							break;
					}

					if (!String.IsNullOrEmpty(methodName))
					{
						code = "Set x = " + hier + "." + methodName + "()";
					}
					break;
				case "DeleteClassification":
					// The deleted classification's own script path, which includes its index, is
					// passed as the argument.
					code = "Call " + hier + ".DeleteClassification(" + ((Classification)parameter[0]).HierarchieToScriptCode() + ")";
					break;
			}
			return code;
		}

		/// <summary>Known commands for macro recording output</summary>
		public override Dictionary<String, String> KnownProperties
		{
			get
			{
				if (commandListInited == false)
				{
					commands = new Dictionary<String, String>();
					commandListInited = true;
				}
				return commands;
			}
		}
		#endregion
	}
}
