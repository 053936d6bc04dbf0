using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using CALVETIX.Visual.Types;
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Visual.Dialogs
{
	#region Groups Constructor

	/// <summary>
	/// This will collect the group numbers in use for the groups dialog
	/// </summary>
	internal class GroupsConflicts
	{
		/// <summary>
		/// Returns every group index in input order, duplicates kept, then the fixed numbers below,
		/// so the result is never empty. A null list throws at the loop.
		/// </summary>
		public static List<int> GetGroupsNumber(List<IOffsetAdjustGroup> groupsList)
		{
			List<int> retVal = new List<int>();

			foreach (IOffsetAdjustGroup s in groupsList)
				retVal.Add(s.GroupIndex);

			//add these to check for conflict 
			retVal.Add(0);
			retVal.Add(110);
			retVal.Add(120);
			retVal.Add(130);
			retVal.Add(100);
			return retVal;
		}
	}

	#endregion

	/// <summary>
	/// This dialog allows users to choose new group numbers when conflicts arise during combination
	/// </summary>
	public partial class GroupsConflictDialog : IPEForm
	{
		public GroupsConflictDialog()
		{
		}

		private void repositoryItemCheckEditGroupSelect_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void GroupsConflictDialog_FormClosing(object sender, FormClosingEventArgs e)
		{

		}
	}
}
