using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Settings of the program's track bars.
    /// </summary>
    public class IPERepositoryItemTrackBar : RepositoryItemTrackBar
    {
        /// <summary>
        /// Draws the thumb pointing down (bottom/right) even without ticks.
        /// </summary>
        [DefaultValue(true)]
        public bool UseBottomRightStyleThumb { get; set; } = true;
    }
}
