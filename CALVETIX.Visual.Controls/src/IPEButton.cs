using System.ComponentModel;
using DevExpress.XtraEditors;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's push button.
    /// </summary>
    public class IPEButton : SimpleButton, IToolTipConfig
    {
        private ToolTipDelay toolTipDelay = ToolTipDelay.Normal;

        /// <summary>
        /// Delay of the button's tool tip; it goes to the tool tip controller.
        /// </summary>
        [DefaultValue(ToolTipDelay.Normal)]
        public ToolTipDelay ToolTipDelay
        {
            get { return toolTipDelay; }
            set
            {
                toolTipDelay = value;
                var controller = ToolTipController as IPEToolTipController;
                if (controller != null)
                    controller.ToolTipDelay = value;
            }
        }
    }
}
