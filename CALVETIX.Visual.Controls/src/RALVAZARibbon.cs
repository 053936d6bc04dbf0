using DevExpress.XtraBars.Ribbon;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's ribbon.
    /// </summary>
    public class RALVAZARibbon : RibbonControl
    {
    }
}
