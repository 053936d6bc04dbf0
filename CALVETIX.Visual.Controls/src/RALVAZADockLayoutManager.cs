using DevExpress.XtraBars.Docking.Helpers;
using DevExpress.XtraBars.Docking;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
	/// <summary>
	/// DevExpress LayoutManager with mouse effect fixes.
	/// </summary>
	public class RALVAZADockLayoutManager : DockLayoutManager
	{
		// Helper handling the mouse effects of dockpanel captions.
		private DevExpress.XtraBars.Docking.Helpers.CaptionMouseHoverHelper captionMouseHoverHelper;

		#region Constructor
		/// <summary>
		/// Constructor for the LayoutManager.
		/// </summary>
		/// <param name="dockManager">The RALVAZADockManager instance.</param>
		public RALVAZADockLayoutManager(RALVAZADockManager dockManager)
			: base(dockManager)
		{}
		#endregion

		#region Methods
		/// <summary>
		/// Creates an IPECaptionMouseHoverHelper instance to tackle mouse effects of dockpanel captions.
		/// </summary>
		/// <returns>A DevExpress.XtraBars.Docking.Helpers.CaptionMouseHoverHelper instance.</returns>
		protected override DevExpress.XtraBars.Docking.Helpers.CaptionMouseHoverHelper CreateCaptionMouseHoverHelper()
		{
			// The field keeps the helper that was created so EnableMouseHovering can reach it
			// later; it stays null until the base calls this factory.
			this.captionMouseHoverHelper = new IPECaptionMouseHoverHelper(this);
			return this.captionMouseHoverHelper;
		}

		/// <summary>
		/// Enables special effects for all captions.
		/// </summary>
		/// <param name="enable">If true, captions show special effects on mouse hovering.</param>
		public void EnableMouseHovering(bool enable)
		{
			// Calling this before the helper is created throws a NullReferenceException, since the
			// field is still null then.
			this.captionMouseHoverHelper.EnableMouseHoving(enable);
		}
		#endregion
	}
}
