namespace CALVETIX.IPEmotion.Model
{
	/// <summary>
	/// UIEditTypes define the UI-Menu-Entry for Maloption-Editing
	/// </summary>
	public enum ControlType
	{
		/// <summary>
		/// Labels have to be implemented that a window with UITabs can be opened
		/// </summary>
		Label = 0,
		/// <summary>
		/// Use this type for a CheckBox
		/// </summary>
		CheckBox,
		/// <summary>
		/// Use this type for a DropDown and add the annotation called
		/// LookUp.
		/// <P>
		/// Add for the selectable items via the annotation "SelectionOnEdit",
		/// <P>
		/// Example:<br>
		/// SelectionOnEdit System.MaxChannels.IsSupported: [["500k", true],["1M", false]]
		/// </summary>
		DropDown,
		/// <summary>
		/// Integer is defined via an own DataType named "IntOption",
		/// The IntOption offers following annotations for the UIMenu:
		/// <UL>
		///     <li>Decimals: ["0...n"]
		///     <li>Minimum:  [-32768...32767]
		///     <li>Maximum:  [-32768...32767]
		///     <li>Unit ..: ["string"]
		///  </UL>
		/// </summary>
		IntegerEdit,
		/// <summary>
		/// New VFO type is needed for Fill Level Edit
		/// </summary>
		FillLevelEdit,
		/// <summary>
		/// Use this type for a CanId Edit
		/// </summary>
		CanIdEdit

	}
}
