using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's multi-line text editor.
    /// </summary>
    public class IPEMemoEdit : MemoEdit
    {
        /// <summary>The scroll bars of the text area.</summary>
        public ScrollBars ScrollBars { get { return MaskBox.ScrollBars; } set { MaskBox.ScrollBars = value; } }

        /// <summary>Height that shows the given number of text lines plus the borders.</summary>
        public int CalculateMinimumMemoEditHeight(int lines)
        {
            return lines * Font.Height + (Height - ClientSize.Height) + Padding.Vertical + 6;
        }

        /// <summary>Width that shows the given number of characters plus a scroll bar and the borders.</summary>
        public int CalculateMinimumMemoEditWidth(int chars)
        {
            return TextRenderer.MeasureText(new string('M', chars), Font).Width + SystemInformation.VerticalScrollBarWidth + (Width - ClientSize.Width) + Padding.Horizontal + 6;
        }
    }
}
