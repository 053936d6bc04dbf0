using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The content of an <see cref="IPEPopupContainerEdit"/> popup.
    /// </summary>
    public class IPEPopupContainer : PopupContainerControl
    {
    }
}
