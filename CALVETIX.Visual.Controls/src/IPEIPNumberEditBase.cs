using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The base of the IP number editors.
    /// </summary>
    public abstract class IPEIPNumberEditBase : TextEdit
    {
        /// <summary>Horizontal alignment of the number in the editor.</summary>
        public HorzAlignment HAlignment
        {
            get { return MaskBox.TextAlign == HorizontalAlignment.Right ? HorzAlignment.Far : MaskBox.TextAlign == HorizontalAlignment.Center ? HorzAlignment.Center : HorzAlignment.Near; }
            set { MaskBox.TextAlign = value == HorzAlignment.Far ? HorizontalAlignment.Right : value == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left; }
        }
    }
}
