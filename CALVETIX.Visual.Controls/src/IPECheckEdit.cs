using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's check box.
    /// </summary>
    public class IPECheckEdit : CheckEdit
    {
        /// <summary>
        /// The text beside the check box.
        /// </summary>
        public string Caption
        {
            get { return Properties.Caption; }
            set { Text = value; }
        }
    }
}
