namespace CALVETIX.Visual.Controls {
	using DevExpress.XtraReports.UI;

	/// <summary>
	/// The detail band of the program's report layouts.
	/// </summary>
	[XRDesigner("CALVETIX.Visual.Controls.IPELayoutBandDesigner,CALVETIX.Visual.Controls")]
	public class IPELayoutDetailBand : DetailBand {
		public IPELayoutDetailBand() : base() { }

		public override string ControlType {
			get{return RALVAZAReportBaseHelper.TrimText(base.ControlType, ',', "Version");}
		}
	}
}
