using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Implements the selection.
	/// </summary>
	public class MalSelection : IMalSelection
	{
		#region Implements IMalSelection

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public String Name { get; set; }

		/// <summary>
		/// Gets or sets the maximum count of selection nodes.
		/// </summary>
		public int MaxCount { get; set; }

		/// <summary>
		/// Gets or sets the selection node list.
		/// </summary>
		public List<IMalSelectionNode> SelectionNodeList { get; set; }

		#endregion
	}
}
