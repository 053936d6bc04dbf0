namespace CALVETIX.Visual.Controls {
	using DevExpress.XtraReports.UI;

	/// <summary>
	/// The bottom margin band of the program's report layouts.
	/// </summary>
	[XRDesigner("CALVETIX.Visual.Controls.IPELayoutBandDesigner,CALVETIX.Visual.Controls")]
	public class IPELayoutBottomBand : BottomMarginBand {
		public IPELayoutBottomBand() : base() { }

		public override string ControlType {
			get{return RALVAZAReportBaseHelper.TrimText(base.ControlType, ',', "Version");}
		}
	}
}
