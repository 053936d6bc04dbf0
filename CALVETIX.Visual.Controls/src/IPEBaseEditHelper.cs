/*
 * Shows a DevExpress editor's error text as a tooltip hint at its bottom-right corner, or hides
 * the hint once the text is empty, but only while the editor is visible, has a tooltip controller
 * and holds focus.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    internal static class IPEBaseEditHelper
    {
        internal static void ShowErrorText(BaseEdit control)
        {
            if (control.Visible)
            {
                if (control.ToolTipController != null)
                {
                    // If the editor is hidden, unfocused or lacks a controller, no call is made,
                    // so any hint already shown stays as it is.
                    if (control.ContainsFocus)
                    {
                        if (!string.IsNullOrEmpty(control.ErrorText))
                        {
                            control.ToolTipController.ShowHint(control.ErrorText, control, ToolTipLocation.RightBottom);
                        }
                        else
                        {
                            control.ToolTipController.HideHint();
                        }
                    }
                }
            } 
        }
    }
}
