using DevExpress.XtraLayout;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's layout control.
    /// </summary>
    public class IPELayout : LayoutControl
    {
    }
}
