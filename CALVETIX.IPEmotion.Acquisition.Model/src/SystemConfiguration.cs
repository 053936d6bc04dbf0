using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// Representing a storage systemConfiguration
	/// </summary>
	public class SystemConfiguration : AcquisitionNode
	{

		/// <summary>
		/// Property Name
		/// </summary>
		/// <returns>name</returns>
		public override string Name
		{
			get { return Resources.SYSTEM_CONFIGURATION; }
		}


		/// <summary>
		/// KnownProperties
		/// </summary>
		/// <returns>properties</returns>
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				// This node exposes no known properties, so callers get null rather than an empty
				// map.
				return null;
			}
		}



		#region MacroRecording

		/// <summary>
		/// Not used
		/// </summary>
		public override string HierarchieToScriptCode()
		{
			// This node has no script path, so nothing below it is addressed by recording.
			return string.Empty;
		}

		/// <summary>
		/// Overriding <see cref="AcquisitionNode.CommandToVBScriptCode"/>
		/// </summary>
		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			string program = string.Empty;

			return program;
		}

		#endregion MacroRecording

	}
}
