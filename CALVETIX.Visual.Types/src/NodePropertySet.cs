using System.Collections.Generic;

namespace CALVETIX.Visual.Types
{
	/// <summary>
	/// Entry class for creation of the PropertyTree
	/// </summary>
	public class NodePropertySet
	{
		#region Fields

		/// <summary>
		/// A constant, so it is compiled into any assembly that reads it; changing it requires
		/// rebuilding those callers.
		/// </summary>
		public const int propertySetVersion = 1;

		#endregion

		#region private Members

		private List<NodePropertyGroup> groupList;

		#endregion

		#region Properties

		/// <summary>
		/// Name, possibly translated, of this set
		/// </summary>
		public string Name { get; set; }
		
		#endregion

		#region Construction

		public NodePropertySet(string name)
		{
			Name = name;
			groupList = new List<NodePropertyGroup>();
		}

		#endregion

		#region Methods

		public void AddGroup(NodePropertyGroup group)
		{
			groupList.Add(group);
		}

		/// <summary>
		/// Returns the live list; AddGroup performs no duplicate or null check.
		/// </summary>
		public List<NodePropertyGroup> GroupList => groupList;

		/// <summary>
		/// Does nothing; calling it has no effect on the set.
		/// </summary>
		public void Init()
		{
		}

		#endregion

	}
}
