/*
 * Connects the custom view to the DevExpress grid's view registration. The grid asks the
 * registrator for the view, and then for its handler, painter and view info, each built around the
 * same IPEGridView. The designer, print appearance and paint-style hooks only defer to the base
 * class.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Design;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Registers the view name and supplies the custom handler, painter and view info, so a grid
    /// using this registrator builds its views from the RALVAZA types.
    /// </summary>
    public class RALVAZAGridInfoRegistrator : GridInfoRegistrator
    {
        public RALVAZAGridInfoRegistrator()
        {

        }

        public override string ViewName
        {
            // Key under which this view type is registered with the grid.
            get { return "RALVAZAGridView"; }
        }

        protected override BaseGridDesigner CreateDesigner()
        {
            return base.CreateDesigner();
        }

        public override BaseViewHandler CreateHandler(BaseView view)
        {
            // The 'as' cast yields null when the view is not an IPEGridView, and the handler is
            // then built with null; the painter and view info below follow the same pattern.
            return new RALVAZAGridHandler(view as IPEGridView);
        }

        public override BaseView CreateView(GridControl grid)
        {
            IPEGridView view = new IPEGridView();
            // The view is attached to the grid before it is returned to the caller.
            view.SetGridControl(grid);

            return view;
        }

        public override AppearanceDefaultInfo[] GetDefaultPrintAppearance()
        {
            return base.GetDefaultPrintAppearance();
        }

        protected override void RegisterViewPaintStyles()
        {
            base.RegisterViewPaintStyles();
        }

        public override BaseViewPainter CreatePainter(BaseView view)
        {
            return new IPEGridPainter(view as IPEGridView);
        }

        public override DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new RALVAZAGridViewInfo(view as IPEGridView);
        }
    }
}
