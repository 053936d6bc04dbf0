using System;

namespace CALVETIX.IPEmotion.Base
{
	/// <summary>
	/// Event args for a layout change
	/// </summary>
	public class LayoutChangeEventArgs : EventArgs
	{
		/// <summary>
		/// Both values are set only by the constructor and exposed read-only, so handlers cannot
		/// change them.
		/// </summary>
		private string layoutFilename;
		private bool isStandardLayout;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="layoutFilename">Name of the layout file</param>
		/// <param name="isStandardLayout">Is the layout file the standard layout</param>
		public LayoutChangeEventArgs(string layoutFilename, bool isStandardLayout)
		{
			// Stored as given; a null or empty file name is not checked.
			this.layoutFilename = layoutFilename;
			this.isStandardLayout = isStandardLayout;
		}

		/// <summary>
		/// Name of the layout file to select
		/// </summary>
		public string LayoutFilename
		{
			get { return this.layoutFilename; }
		}


		/// <summary>
		/// Is the layout file the standard layout
		/// </summary>
		public bool IsStandardLayout
		{
			get { return this.isStandardLayout; }
		}

	} // end LayoutChangeEventArgs
}
