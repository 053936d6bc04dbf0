namespace CALVETIX.Visual.Controls {
	using DevExpress.Data;
	using DevExpress.XtraReports;
    using DevExpress.XtraPrinting;

	using DevExpress.XtraReports.UI;
	using DevExpress.XtraReports.Design;


	///<summary>
	/// Represents a band that is printed at the top of a document page.
	/// </summary>
	[XRDesigner("CALVETIX.Visual.Controls.IPELayoutBandDesigner,CALVETIX.Visual.Controls")]
	public class IPELayoutTopBand : TopMarginBand {
		/// <summary>
		/// A height equal to the current one is ignored, so an unchanged assignment never reaches
		/// the base setter.
		/// </summary>
		public override float HeightF {
			get {
				return base.HeightF;
			}
			set {
				if(value == HeightF) return;
				base.HeightF = value;
			}
		}
		
        public IPELayoutTopBand() : base() { }
		/// <summary>
		/// The type name is trimmed at the "Version" part of its assembly-qualified form.
		/// </summary>
		public override string ControlType {
			get{return RALVAZAReportBaseHelper.TrimText(base.ControlType, ',', "Version");}
		}
	}
}
