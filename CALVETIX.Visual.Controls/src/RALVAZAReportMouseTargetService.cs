using System;
using DevExpress.XtraReports.Design.MouseTargets;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;

namespace CALVETIX.Visual.Controls
{
	/// <summary>
	/// Custom <see cref="IMouseTarget"/> depending on the result of the controls' <see cref="IReportBaseControl.HasOwnMouseEvents"/> method.
	/// </summary>
	public class RALVAZAReportMouseTargetService : MouseTargetService
	{
		private IServiceProvider provider;
		/// <summary>
		/// One target per control, created on first request and kept for the life of the service.
		/// </summary>
		private Dictionary<XRControl, IMouseTarget> dict = new Dictionary<XRControl, IMouseTarget>();

		public RALVAZAReportMouseTargetService(IServiceProvider servProvider)
			: base(servProvider)
		{
			provider = servProvider;
		}

		/// <summary>
		/// Controls that report their own mouse events get the custom target; all others get the
		/// default one.
		/// </summary>
		public override IMouseTarget GetMouseTarget(XRControl control)
		{
			if (control is IReportBaseControl && (control as IReportBaseControl).HasOwnMouseEvents())
			{
				if (!(dict.ContainsKey(control)))
				{
					dict.Add(control, new RALVAZAReportControlMouseTarget(control, provider));
				}
				return dict[control];
			}
			else
				return base.GetMouseTarget(control);
		}
	}

	public class RALVAZAReportControlMouseTarget : DevExpress.XtraReports.Design.MouseTargets.ControlMouseTarget
	{
		public RALVAZAReportControlMouseTarget(DevExpress.XtraReports.UI.XRControl xrControl, IServiceProvider servProvider)
			: base(xrControl, servProvider)
		{
		}

		/// <summary>
		/// Double-click does nothing in the designer and is passed to the layout only when the root
		/// report is a RALVAZALayoutBase.
		/// </summary>
		public override void HandleDoubleClick(object sender, BandMouseEventArgs e)
		{
			if (e.Band == null)
				return;
			if (e.Band.RootReport == null)
				return;

			if (!(e.Band.RootReport is RALVAZALayoutBase))
				return;

			((RALVAZALayoutBase)(e.Band.RootReport)).FireMouseEvents(Types.MouseClickEvent.DoubleClick);
		}
	}
}
