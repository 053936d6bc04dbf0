/*
 * A tree list column that puts the program's column and filter options in place through the base
 * class's creation hooks; OptionsColumn returns them as the program's type.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// A column of an <see cref="IPETreeList"/>, with the program's column options.
    /// </summary>
    public class IPETreeListColumn : TreeListColumn
    {
        /// <summary>
        /// The cast holds because CreateOptionsColumn below creates this type.
        /// </summary>
        public new IPETreeListOptionsColumn OptionsColumn
        {
            get { return (IPETreeListOptionsColumn)base.OptionsColumn; }
        }

        protected override TreeListOptionsColumn CreateOptionsColumn()
        {
            return new IPETreeListOptionsColumn();
        }

        protected override TreeListOptionsColumnFilter CreateOptionsFilter()
        {
            return new IPETreeListOptionsColumnFilter(this);
        }
    }
}
