namespace CALVETIX.Visual.Controls
{
    using DevExpress.XtraVerticalGrid;

    /// <summary>
    /// CALVETIX extension of vertical data grid view options.
    /// </summary>
    public class IPEVGridOptionsView : VGridOptionsView
    {
    }
}
