using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's editor with a popup of its own content.
    /// </summary>
    public class IPEPopupContainerEdit : PopupContainerEdit
    {
    }
}
