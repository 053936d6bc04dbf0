using System;
using System.Collections.Generic;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// Subplugin System
	/// </summary>
	public class MalSubPlugInSystem : MalNode
	{
		#region m_members
		private static Dictionary<string, string> commands;
		private static bool commandListInited;

		#endregion m_members

		#region conctructor
		/// <summary>
		/// Empty constructor for this class
		/// </summary>
		public MalSubPlugInSystem() { }
		/// <summary>
		/// Constructor to create a MalSubPlugInSystem instance
		/// with a given idServer.
		/// </summary>
		/// <param name="idServer">the given idServer</param>
		public MalSubPlugInSystem(IDServer idServer)
			: base(idServer)
		{
		}
		#endregion conctructor

		#region methods

		/// <summary>
		/// Overriding base class value
		/// </summary>
		/// <returns>NODE_TYPE_MAL_SUBPLUGIN_SYSTEM</returns>
		public override AcquisitionNodeType AcquisitionNodeType
		{
			get { return AcquisitionNodeType.NODE_TYPE_MAL_SUBPLUGIN_SYSTEM; }
		}


		/// <summary>
		/// Overriding <see cref="AcquisitionNode.ShownInSetupTree"/>.
		/// </summary>
		/// <returns>Always -1, so is always not shown.</returns>
		public override int ShownInSetupTree()
		{
			// Negative means this node is hidden in the setup tree.
			return -1;
		}
		#endregion methods

		#region KnownProperties

		/// <summary>
		/// Overriding base class property
		/// </summary>
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				if (!commandListInited)
				{
					// Copies the base map once and caches it in a static shared by all instances.
					commands = new Dictionary<string, string>(base.KnownProperties);

					commandListInited = true;
				}
				return commands;
			}
		}
		#endregion KnownProperties

		#region MacroRecording
		/// <summary>
		/// Overriding HierarchieToScriptCode
		/// </summary>
		/// <returns>String to call this node in a script, see <see cref="CALVETIX.Shared.IMacroRecording.HierarchieToScriptCode"/></returns>
		public override string HierarchieToScriptCode()
		{
			return base.HierarchieToScriptCode();
		}

		/// <summary>
		/// Overriding <see cref="AcquisitionNode.CommandToVBScriptCode"/>
		/// </summary>
		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			return base.CommandToVBScriptCode(command, parameter, hier);
		}
		#endregion MacroRecording
	}
}
