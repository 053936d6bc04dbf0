using DevExpress.XtraGrid.Views.Grid;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Detail options of an <see cref="IPEGridView"/>.
    /// </summary>
    public class IPEGridOptionsDetail : GridOptionsDetail
    {
    }
}
