using DevExpress.XtraGrid;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Layout options of an <see cref="IPEGridView"/>.
    /// </summary>
    public class IPEOptionsLayoutGrid : OptionsLayoutGrid
    {
    }
}
