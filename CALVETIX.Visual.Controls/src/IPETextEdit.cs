using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's text editor.
    /// </summary>
    public class IPETextEdit : TextEdit
    {
        public DevExpress.XtraEditors.Mask.MaskProperties Mask { get { return Properties.Mask; } }

        /// <summary>
        /// Shows the number in the format given (e.g. "{0:G6}").
        /// </summary>
        public void SetOptimalNumericValueRepresentation(string format, double value)
        {
            Text = string.Format(format, value);
        }

        public bool ValidateOnEnterKey { get { return Properties.ValidateOnEnterKey; } set { Properties.ValidateOnEnterKey = value; } }
    }
}
