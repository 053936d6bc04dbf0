/*
 * Event arguments that carry a TedsData byte array to handlers.
 */
using System;

namespace CALVETIX.Visual.Dialogs
{
	public class TedsDataEventArgs
		:	EventArgs
	{
		/// <summary>
		/// Starts null unless set, and any code holding these arguments can replace it.
		/// </summary>
		public byte[] TedsData { get; set; }
	}
}
