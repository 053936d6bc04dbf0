/*
 * Band designer that selects its band before the context menu opens and offers no designer actions
 * or verbs.
 */
namespace CALVETIX.Visual.Controls {
    using System.ComponentModel.Design;
    using System.Windows.Forms.Design;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraReports.Design;

    public class IPELayoutBandDesigner : BandDesigner{
		public IPELayoutBandDesigner() {}

		protected override void OnContextMenu(int x, int y) {
			// The band is selected first, so the base menu opens with this band as the current
			// selection.
			SelectComponent();
			base.OnContextMenu(x, y);
		}
        protected override DesignerActionListCollection CreateActionLists()
        {
            // An empty collection leaves the band with no designer action lists.
            return new DesignerActionListCollection();
        }
        public override DesignerVerbCollection Verbs
        {
            get
            {
                return new DesignerVerbCollection();
            }
        }
	}
}
