using DevExpress.XtraNavBar;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's navigation bar.
    /// </summary>
    public class IPENavBar : NavBarControl
    {
    }
}
