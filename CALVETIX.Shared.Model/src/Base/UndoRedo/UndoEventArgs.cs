/*
 * Tells handlers of the undo manager's state-change event whether undo and redo are currently
 * possible.
 */
using System;

namespace CALVETIX.Shared.Base.UndoRedo
{
	public class UndoEventArgs : EventArgs
	{
		private bool canUndo;
		private bool canRedo;

		public UndoEventArgs(bool canUndo, bool canRedo)
		{
			this.canUndo = canUndo;
			this.canRedo = canRedo;
		}

		public bool CanUndo
		{
			get { return canUndo; }

		}
		public bool CanRedo
		{
			get { return canRedo; }

		}


	}
}
