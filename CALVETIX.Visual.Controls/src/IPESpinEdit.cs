using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's number editor with up and down buttons.
    /// </summary>
    public class IPESpinEdit : SpinEdit
    {
    }
}
