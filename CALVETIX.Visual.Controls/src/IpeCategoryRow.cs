using DevExpress.XtraVerticalGrid.Rows;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's category row of a vertical grid: a caption over its child rows.
    /// </summary>
    public class IpeCategoryRow : CategoryRow
    {
    }
}
