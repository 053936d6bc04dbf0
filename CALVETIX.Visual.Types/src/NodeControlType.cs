namespace CALVETIX.Visual.Types
{
	/// <summary>
	/// A type of control of a property node
	/// </summary>
	public enum NodeControlType
	{
		/// <summary>
		/// Label is zero, so it is the control type when none is given.
		/// </summary>
		Label = 0,
		CheckBox = 1,
		DropDown = 2,
		DropEdit = 3
	}
}
