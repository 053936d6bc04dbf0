using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's time-of-day editor.
    /// </summary>
    public class IPETimeEdit : TimeEdit
    {
    }
}
