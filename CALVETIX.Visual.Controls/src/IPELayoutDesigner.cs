/*
 * Report designer that hides the data-binding properties and returns no verbs or action lists from
 * its overrides, registering only the base report action list.
 */
namespace CALVETIX.Visual.Controls {
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel.Design;
    using System.Windows.Forms.Design;

	using DevExpress.XtraReports.Design;
    using DevExpress.XtraReports.UI;

    public class IPELayoutDesigner : ReportDesigner {
        public IPELayoutDesigner() : base() { }

        protected override void PreFilterProperties(IDictionary properties) {
            base.PreFilterProperties(properties);
            // The base filter runs first so that these entries exist before they are removed;
            // removing them hides the report's data source settings at design time.
            properties.Remove("DataSource");
            properties.Remove("DataMember");
            properties.Remove("DataAdapter");
            properties.Remove("DataSourceSchema");
        }

        protected override DesignerActionListCollection CreateActionLists()
        {
            return new DesignerActionListCollection();
        }

        public override DesignerVerbCollection Verbs
        {
            get
            {
                return new DesignerVerbCollection();
            }
        }
        protected override void RegisterActionLists(DesignerActionListCollection list)
        {
            // The base report action list is the only list added here.
            list.Add(new ReportBaseDesignerActionList(this));
        }
    }
}
