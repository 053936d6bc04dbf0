using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's panel.
    /// </summary>
    public class IPEPanel : PanelControl
    {
    }
}
