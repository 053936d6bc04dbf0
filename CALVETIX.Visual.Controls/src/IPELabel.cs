using System.Drawing;
using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's label.
    /// </summary>
    public class IPELabel : LabelControl
    {
        /// <summary>
        /// Shows the text in bold.
        /// </summary>
        public bool Bold
        {
            get { return Font.Bold; }
            set { Appearance.Font = new Font(Font, value ? Font.Style | FontStyle.Bold : Font.Style & ~FontStyle.Bold); }
        }
    }
}
