/*
 * Collects NodeProperty entries under a caption and a description. AddNode appends them in order,
 * and NodeList returns that same list, so callers can also change it directly.
 */
using System.Collections.Generic;

namespace CALVETIX.Visual.Types
{
	/// <summary>
	/// A class that groups property nodes
	/// </summary>
	public class NodePropertyGroup
	{
		private readonly List<NodeProperty> nodeList;

		public NodePropertyGroup(string caption, string description)
		{
			Caption = caption;
			Description = description;
			nodeList = new List<NodeProperty>();
		}

		public string Caption { get; set; }

        public string Description { get; set; }

		#region Methods

		/// <summary>
		/// Null and duplicate nodes are appended as given, with no check.
		/// </summary>
		public void AddNode(NodeProperty node)
		{
			nodeList.Add(node);
		}

		#endregion Methods

		#region Properties

		public List<NodeProperty> NodeList => nodeList;

		#endregion Properties
	}
}
