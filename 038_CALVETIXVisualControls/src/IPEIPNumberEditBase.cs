using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The base of the IP number editors.
    /// </summary>
    public abstract class IPEIPNumberEditBase : TextEdit
    {
    }
}
