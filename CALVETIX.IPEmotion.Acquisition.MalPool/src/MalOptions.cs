using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Node for options and UI controls.
	/// </summary>
	public class MalOptions : MalPoolObject
	{
		/// <summary>
		/// Information about number of options.
		/// Property instances are optional.
		/// </summary>
		public MalOptionList OptionList
		{
			get
			{
				// Only the first MalOptionList child is used; others are never seen by option
				// lookup or validation.
				foreach (ParamObject child in ChildList)
				{
					if (child is MalOptionList)
					{
						return child as MalOptionList;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Information about user interface elements.
		/// Property instances are optional.
		/// </summary>
		public MalUiControlList UiControlList
		{
			get
			{
				foreach (ParamObject child in ChildList)
				{
					if (child is MalUiControlList)
					{
						return child as MalUiControlList;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the number of UI control lists.
		/// </summary>
		public int UiControlListCount
		{
			get
			{
				// Counts every UI control list child, whereas UiControlList returns just the
				// first.
				int count = 0;
				foreach (ParamObject child in ChildList)
				{
					if (child is MalUiControlList)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Gets the UI control list at specified index or null if index is out of range.
		/// </summary>
		public MalUiControlList GetUiControlList(int index)
		{
			int count = 0;
			foreach (ParamObject child in ChildList)
			{
				if (child is MalUiControlList)
				{
					// The index counts only UI control list children, not all children.
					if (count == index)
					{
						return child as MalUiControlList;
					}
					count++;
				}
			}
			// Index out of range
			return null;
		}

		/// <summary>
		/// Tries to find and returns an option by name.
		/// </summary>
		/// <param name="name"> The name for the option</param>
		/// <returns>Returns the option instance or null if not found.</returns>
		public MalOption FindOption(String name)
		{
			if (OptionList == null)
			{
				return null;
			}
			foreach (MalOption option in OptionList)
			{
				// Name comparison is case-sensitive, and a null name throws; with duplicate names
				// the first match wins.
				if (name.Equals(option.Name))
				{
					return option;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds a new option.
		/// </summary>
		/// <param name="option"> The option to add.</param>
		/// <returns>Returns 'false' if adding failed or 'true' otherwise.</returns>
		public bool AddOption(MalOption option)
		{
			if (OptionList == null)
			{
				// The list is created on demand and re-read to confirm AddChild really attached
				// it.
				AddChild(new MalOptionList());

				if (OptionList == null)
				{
					return false;
				}
			}

			// Options are always added to the first option list.
			OptionList.AddChild(option);

			SetModified();

			return true;
		}

		/// <summary>
		/// Removes an option.
		/// </summary>
		/// <param name="option"> The option to remove.</param>
		/// <returns>Returns 'false' if removal failed or 'true' otherwise.</returns>
		public bool RemoveOption(MalOption option)
		{
			if (OptionList == null)
			{
				return false;
			}

			// Returns true whenever a list exists, even if the option was not in it.
			OptionList.RemoveChild(option);

			SetModified();

			return true;
		}

		/// <summary>
		/// Adds a new UI control.
		/// </summary>
		/// <param name="control"> The UI control to add.</param>
		/// <returns>Returns 'false' if adding failed or 'true' otherwise.</returns>
		public bool AddUiControl(MalUiControl control)
		{
			if (UiControlList == null)
			{
				AddChild(new MalUiControlList());

				if (UiControlList == null)
				{
					return false;
				}
			}

			UiControlList.AddChild(control);

			SetModified();

			return true;
		}

		/// <summary>
		/// Moves a UI control up in the list of UI controls.
		/// </summary>
		/// <param name="controlToMove">The UI control to move.</param>
		/// <returns>Returns 'false' if moving failed or 'true' otherwise.</returns>
		public bool MoveUpUiControl(MalUiControl controlToMove)
		{
			if (UiControlList == null)
			{
				return false;
			}

			// Starts at index 1 because the first control cannot move further up; it returns
			// false.
			for (int searchIndex = 1; searchIndex < UiControlList.ChildList.Count; searchIndex++)
			{
				MalUiControl foundControl = (MalUiControl)UiControlList.ChildList[searchIndex];
				if (foundControl == controlToMove)
				{
					// Remove then insert at the lower index swaps the control with its
					// predecessor.
					UiControlList.ChildList.RemoveAt(searchIndex);
					UiControlList.ChildList.Insert(searchIndex - 1, controlToMove);
					SetModified();
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Moves a UI control down in the list of UI controls.
		/// </summary>
		/// <param name="controlToMove">The UI control to move.</param>
		/// <returns>Returns 'false' if moving failed or 'true' otherwise.</returns>
		public bool MoveDownUiControl(MalUiControl controlToMove)
		{
			if (UiControlList == null)
			{
				return false;
			}

			// Stops one short of the end because the last control cannot move further down.
			for (int searchIndex = 0; searchIndex < UiControlList.ChildList.Count - 1; searchIndex++)
			{
				MalUiControl foundControl = (MalUiControl)UiControlList.ChildList[searchIndex];
				if (foundControl == controlToMove)
				{
					UiControlList.ChildList.RemoveAt(searchIndex);
					UiControlList.ChildList.Insert(searchIndex + 1, controlToMove);
					SetModified();
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Removes an UI control.
		/// </summary>
		/// <param name="control"> The UI control to remove.</param>
		/// <returns>Returns 'false' if removal failed or 'true' otherwise.</returns>
		public bool RemoveUiControl(MalUiControl control)
		{
			if (UiControlList == null)
			{
				return false;
			}

			// Reports true even when the control was not in the list.
			UiControlList.ChildList.Remove(control);

			SetModified();

			return true;
		}

		/// <summary>
		/// Checks the constraints (format and boundaries) of this COP container and all child (and grandchild...) containers
		/// as well as options.
		/// </summary>
		/// <returns>
		/// False if a violation was found.
		/// This should be handled in the calling function so IPEmotion can stop start process working with complete wrong data.
		/// <br/>
		/// True if all constraints are met.
		/// </returns>
		/// <remarks>
		/// Checks are:
		///		1. the base validation.
		///		2. <b>Option constraints per this instance of MalPoolObject containing all options:</b>
		///		   a) Validation of each option
		///		   b) Unique option names
		/// </remarks>
		public override bool Validate()
		{
			bool isOk = true;
			if (!base.Validate())
			{
				isOk = false;
			}

			// Collects names to detect duplicates; every duplicate after the first fails
			// validation.
			Dictionary<String, MalOption> knownOptions = new Dictionary<String, MalOption>();
			if (OptionList != null)
			{
				foreach (MalOption option in OptionList)
				{
					// All options are checked, not stopping at the first failure, so each option's
					// own validation still runs.
					if (!option.Validate())
					{
						isOk = false;
					}

					if (knownOptions.ContainsKey(option.Name))
					{
						isOk = false;
					}
					else
					{
						knownOptions.Add(option.Name, option);
					}
				}
			}

			return isOk;
		}
	}
}
