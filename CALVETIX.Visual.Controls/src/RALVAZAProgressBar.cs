using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's progress bar.
    /// </summary>
    public class RALVAZAProgressBar : ProgressBarControl
    {
        /// <summary>
        /// How far <see cref="ProgressBarControl.PerformStep"/> moves the bar.
        /// </summary>
        public int Step
        {
            get { return Properties.Step; }
            set { Properties.Step = value; }
        }
    }
}
