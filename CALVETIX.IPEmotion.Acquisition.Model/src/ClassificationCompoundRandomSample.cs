/*
 * Compound random-sample (sample-count) classification: it fixes the type, display name,
 * setup-tree position and open-boundary flag, and extends the base macro property map with the
 * compound parameters. Its script path is the parent's path plus its index among sibling nodes of
 * this exact type in the CompoundSampleCountClassifications collection.
 */
using System;
using CALVETIX.Shared.Types;
using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	#region ClassificationCompoundRandomSample

	public class ClassificationCompoundRandomSample : ClassificationCompound
	{
		/// <summary>
		/// Static map shared by every instance and built once on first access.
		/// </summary>
		private static Dictionary<String, String> commands;
		private static Boolean commandListInited = false;

		public ClassificationCompoundRandomSample()
		{
		}

		public ClassificationCompoundRandomSample(IDServer idServer)
			: base(idServer)
		{
		}

		public override int ShownInSetupTree()
		{
			return 21;
		}

		public override string ClassificationTypeName
		{
			get { return Properties.Resources.CLASSIFICATION_SAMPLE_COUNT_COMPOUND; }
		}

		public override ClassificationType ClassificationType
		{
			get
			{
				return ClassificationType.RandomSample;
			}
		}

		public override bool UseOpenBoundaryClassesFlag
		{
			get
			{
				return true;
			}
		}

		/// <summary>Known properties for macro recording output</summary>
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				if (commandListInited == false)
				{
					// Copies the base map and adds the compound keys; the hysteresis key maps to
					// an empty macro name.
					commands = new Dictionary<string, string>(base.KnownProperties);
					commands.Add(PARAMETER_LIMIT_LOWER_COMPOUND, "LowerLimitCompound ");
					commands.Add(PARAMETER_LIMIT_UPPER_COMPOUND, "UpperLimitCompound");
					commands.Add(PARAMETER_CLASS_COUNT_COMPOUND, "ClassCountCompound");
					commands.Add(PARAMETER_HYSTERESIS_COMPOUND, "");
					commands.Add(PARAMETER_USE_OPEN_BOUNDARY_CLASSES_COMPOUND, "UseOpenBoundaryClassesCompound");
					commandListInited = true;
				}
				return commands;
			}
		}

		public override string HierarchieToScriptCode()
		{
			String strCodePrefix = String.Empty;
			IParamObject parentNode = Parent;
			if (parentNode != null)
			{
				// The index counts only siblings of this type, so it matches the position in the
				// type-specific script collection.
				IParamObjectList childList = parentNode.GetChildListWithType(typeof(ClassificationCompoundRandomSample), false);
				int index = childList.GetChildIndex(this);

				ScriptLanguage acqControlScriptLanguage = ScriptRecorder.Language;
				// Only VBScript produces a path; any other language returns an empty string.
				switch (acqControlScriptLanguage)
				{
					case ScriptLanguage.VBScript:
						strCodePrefix = ((IMacroRecording)parentNode).HierarchieToScriptCode();
						if (strCodePrefix.Length > 0)
						{
							// Example: a parent path "P" and index 2 give
							// "P.CompoundSampleCountClassifications.Item(2)"; an empty parent path
							// leaves the result empty.
							strCodePrefix += ".CompoundSampleCountClassifications.Item(" + index + ")";
						}
						break;
				}
			}

			return strCodePrefix;
		}
	}

	#endregion
}
