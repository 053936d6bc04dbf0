using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Tooltip configuration interface.
    /// </summary>
    public interface IToolTipConfig
    {
        /// <summary>
        /// Gets or sets the tool tip delay.
        /// </summary>
        /// <value>
        /// The tool tip delay.
        /// </value>
        ToolTipDelay ToolTipDelay { get; set; }
    }
}
