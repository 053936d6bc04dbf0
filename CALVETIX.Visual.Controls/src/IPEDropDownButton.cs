using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's button with a drop-down menu.
    /// </summary>
    public class IPEDropDownButton : DropDownButton
    {
    }
}
