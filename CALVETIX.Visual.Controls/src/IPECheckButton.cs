using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's toggle button: it stays pressed until clicked again.
    /// </summary>
    public class IPECheckButton : CheckButton
    {
    }
}
