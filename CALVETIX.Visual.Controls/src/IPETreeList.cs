using DevExpress.Data.Filtering;
using DevExpress.Skins;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's tree list: its options, columns and mouse handling are the program's own.
    /// </summary>
    public class IPETreeList : TreeList, ISkinAdaption
    {
        /// <summary>
        /// The skin last given; filter dialogs opened from the tree list use it.
        /// </summary>
        internal Skin currentTreeSkin;

        /// <summary>
        /// Asks the owner for the tool tip of the item under the mouse.
        /// </summary>
        public delegate void ItemToolTipEventHandler(object sender, ref TreeListItemToolTipEventArgs e);

        /// <summary>
        /// Occurs when the tool tip controller asks for the tool tip of an item.
        /// </summary>
        public event ItemToolTipEventHandler ItemToolTip;

        /// <summary>
        /// Raises <see cref="ItemToolTip"/>; the handler fills in the tool tip text.
        /// </summary>
        public void OnItemToolTipRequested(object sender, ref TreeListItemToolTipEventArgs e)
        {
            ItemToolTip?.Invoke(sender, ref e);
        }

        public void AdaptToSkin(Skin currentSkin)
        {
            currentTreeSkin = currentSkin;
            Appearance.Empty.BackColor = IPEStyleGuide.GetControlBackColor(currentSkin);
        }

        /// <summary>
        /// The caption of the column that a filter condition tests.
        /// </summary>
        public string GetColumnCaption(IPETreeList treeList, BinaryOperator condition)
        {
            var property = condition.LeftOperand as OperandProperty;
            if (property == null)
                return string.Empty;
            TreeListColumn column = treeList.Columns.ColumnByFieldName(property.PropertyName);
            return column != null ? column.GetCaption() : property.PropertyName;
        }

        protected override TreeListColumnCollection CreateColumns()
        {
            return new IPETreeListColumnCollection(this);
        }

        protected override TreeListOptionsView CreateOptionsView()
        {
            return new IpeTreeListOptionsView(this);
        }

        protected override TreeListOptionsBehavior CreateOptionsBehavior()
        {
            return new IpeTreeListOptionsBehavior(this);
        }

        protected override TreeListOptionsSelection CreateOptionsSelection()
        {
            return new IpeTreeListOptionsSelection();
        }

        protected override TreeListOptionsFilter CreateOptionsFilter()
        {
            return new IpeTreeListOptionsFilter();
        }

        protected override TreeListOptionsFind CreateOptionsFind()
        {
            return new IpeTreeListOptionsFind(this);
        }

        protected override TreeListHandler CreateHandler()
        {
            return new IPETreeListHandler(this);
        }
    }
}
