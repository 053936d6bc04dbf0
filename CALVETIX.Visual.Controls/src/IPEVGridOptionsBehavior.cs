namespace CALVETIX.Visual.Controls
{
    using DevExpress.XtraVerticalGrid;

    /// <summary>
    /// CALVETIX extension of vertical data grid behaviour options.
    /// </summary>
    public class IPEVGridOptionsBehavior : VGridOptionsBehavior
    {
    }
}
