using System;
using System.Collections.Generic;
using System.Diagnostics;

using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

using CALVETIX.IPEmotion.DataIO;
using CALVETIX.Shared.Base;
using System.IO;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	internal class ProfileFileFunctionGeneratorFile : FunctionGeneratorFile
	{
		#region members

		private static Dictionary<string, string> commands;

		#endregion

		#region properties

		/// <summary>
		/// Gets the profile
		/// </summary>
		private ProfileGeneratorBase Profile
		{
			get
			{
				IpeMotionNode parent = (IpeMotionNode)Parent;
				// The cast assumes the parent is a ProfileGeneratorBase. Any other parent throws
				// InvalidCastException.
				return (ProfileGeneratorBase)parent;
			}
		}

		#endregion

		#region methods

		#region overrides

		/// <summary>
		/// calls the user defined applied methods.
		/// </summary>
		/// <param name="sender">caller of the notification</param>
		/// <param name="e">arguments for node change</param>
		protected override void OnOutputChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
		{
			base.OnOutputChannelChanged(sender, e);

			// Only an RT-init or sample-rate change marks the file for rewriting. Other changes
			// keep the existing file.
			if (e.ExecutedActions != ConfigurationActions.ConfiguredRtInit &&
				e.ExecutedActions != ConfigurationActions.SampleRateChanged)
			{
				return;
			}

			firstInitOrNewFile = true;
		}

        /// <summary>
        /// Gibt an, ob dieser Konfigurationspunkt im SetupTree angezeigt wird.
        /// </summary>
        /// <returns>
        /// &gt;=0, falls der Konfigurationsknoten im SetupTree angezeigt wird; &lt;0 sonst.
        /// </returns>
        public override int ShownInSetupTree()
        {
            // FunctionGenerator is a child of the Profile, so no need to show them
            // ( else where FunctionGenerator is child of Axis / Profile => use base.ShownInSetupTree() )
            return -1; 
        }

        /// <summary>
        /// Prueft die Eigenschaften des CALVETIX.IPEmotion.Model.IpeMotionNode und generiert dementsprechende Fehlermeldungen.
        /// </summary>
        /// <param name="invalidObject">
        /// Optional: Referenziert ein untergeordnetes Objekt, bei dem explizit die Statusprüfung
        /// angestoßen werden soll. Falls <c>null</c>, so wird die Prüfung über den gesamten 
        /// Objektbaum durchgeführt.
        /// </param>
		public override void SetStatusMessages(object invalidObject)
		{
		}
 
		public override void PrepareAcquisitionFile()
		{
			// The file is written only when the profile has no error status and a rewrite is
			// pending, so an unchanged profile is not written again.
			if ((Profile.ConfigurationStatusType == StatusType.STATUS_OK ||
				 Profile.ConfigurationStatusType == StatusType.STATUS_WARNING) &&
				firstInitOrNewFile
				)
			{
				try
				{
					List<double> referenceValues = Profile.ReferenceValues;
					// The process id and node id in the name keep files from parallel instances
					// and generators apart. For example, process 4711 with id 3 gives
					// FGen_4711_3.iff.
					binaryFileName = string.Format("FGen_{0}_{1}.iff", Process.GetCurrentProcess().Id, id);
					string folder = ApplicationSettings.GetUserDataDirectory("RawData");
					binaryFileName = folder + binaryFileName;

					// Any old file is removed before writing. File.Delete does not throw when the
					// file is absent.
					File.Delete(binaryFileName);

					BinaryFileWriter.WriteBinaryData(binaryFileName, referenceValues, OutputChannel);

					// The flag is cleared only after a successful write, so a failed write is
					// tried again on the next call.
					firstInitOrNewFile = false;
				}
				catch (Exception ex)
				{
					IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "IO", "ProfileFileGenerator->InitAcquisition: {0}", ex.ToString());

					try
					{
						// A partly written file is removed. Errors during this cleanup are ignored
						// on purpose so the first error is kept.
						File.Delete(binaryFileName);
					}
					catch
					{
					}
				}
			}
		}

		#endregion

		#region IpeMotionNode Members

		/// <summary>
		/// Contains all known method calls in case of usage by SubPlugInNode.
		/// But because pools are not known within Model, another property than other nodes!
		/// </summary>
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				// The static list is built once on first access and shared by all instances.
				if (commands == null) // first creation
				{
					commands = new Dictionary<string, string>(base.KnownProperties);
					commands[PARAMETER_OUTPUT_CHANNEL] = "";
					commands[PARAMETER_END_VALUE] = "";
					commands[PARAMETER_WORKING_FREQUENCY] = "";
					commands[PARAMETER_END_VALUE_STATUS] = "";
					commands[COM_PARAMETER_USE_START_TRIGGER] = "UseStartTrigger";
					commands[COM_PARAMETER_USE_STOP_TRIGGER] = "UseStopTrigger";
					commands[COM_PARAMETER_USE_HOLD_TRIGGER] = "UseHoldTrigger";
					commands[COM_PARAMETER_START_TRIGGER_FORMULA] = "StartTriggerFormula";
					commands[COM_PARAMETER_STOP_TRIGGER_FORMULA] = "StopTriggerFormula";
					commands[COM_PARAMETER_HOLD_TRIGGER_FORMULA] = "HoldTriggerFormula";
					commands[PARAMETER_CYCLE_NUMBER] = "";
					commands[PARAMETER_CYCLE_COUNTER] = "";
					commands[PARAMETER_CYCLE_COUNTER_UP] = "";
					commands[PARAMETER_USE_CYCLE_NUMBER] = "";

					commands[PARAMETER_SIGNAL_FILE_PATH] = "";
					commands[PARAMETER_FILE_FILTER] = "";
					commands[PARAMETER_SIGNAL_NAME] = "";
					commands[PARAMETER_SIGNAL_DATA_GROUP] = "";
					commands[PARAMETER_SIGNAL_INDEX] = "SignalIndexInFile";
				}
				return commands;
			}
		}

		/// <summary>
		/// Synchronisiert den Hierarchiepfad des CALVETIX.IPEmotion.Model.IpeMotionNode fuer die Skripte.
		/// </summary>
		/// <returns>Die Zeichenkette, die den Hierarchiepfad des CALVETIX.IPEmotion.Model.IpeMotionNode repraesentiert.</returns> 
		public override string HierarchieToScriptCode()
		{
			string parentCode = String.Empty;

            ScriptLanguage language = ScriptRecorder.Language;
            if (language == ScriptLanguage.VBScript)
			{
				// The path is taken from a ProfileGeneratorFile parent and only for VB. Otherwise
				// it is an empty string.
				ProfileGeneratorFile profileFile = Parent as ProfileGeneratorFile;
				if (profileFile != null)
				{
					parentCode = profileFile.HierarchieToScriptCode();
				}
			}
			return parentCode;
		}
       
 

		#endregion
		#endregion
	}
}
