/*
 * Holds a classification's channels in the inherited child list and exposes that list through
 * ChannelList. For macro recording it adds nothing to the path: its script path is its parent's
 * path, or empty when it has no parent, and it maps no properties and emits no command code.
 */
using System;
using CALVETIX.Shared.Types;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public class ClassificationChannelArray : AcquisitionNode
	{
		#region constructor
		public ClassificationChannelArray()
		{
		}

		public ClassificationChannelArray(IDServer idServer)
			: base(idServer)
		{
		}
		#endregion constructor

		#region read and write

		/// <summary>
		/// Returns the inherited child list object itself, so RemoveChildAt on this node changes
		/// what callers see here, and index loops over it must account for that.
		/// </summary>
		public System.Collections.IList ChannelList
		{
			get{
				return childList;
			}
		}


		#endregion read and write

		#region IMacroRecording methods

		/// <summary>
		/// Gets the hierarchic path of the parent classification, from which this script is called.
		/// </summary>
		/// <returns>fully qualified name</returns>
		public override String HierarchieToScriptCode()
		{
			String strCodePrefix = String.Empty;
			IParamObject parentNode = Parent;
			if (parentNode != null)
			{
				return ((IMacroRecording)parentNode).HierarchieToScriptCode();
			}

			return strCodePrefix;
		}

		public override Dictionary<string, string> KnownProperties
		{
			get { return null; }
		}

		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			return string.Empty;
		}
		#endregion
	}
}
