using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's date editor.
    /// </summary>
    public class IPEDateEdit : DateEdit
    {
    }
}
