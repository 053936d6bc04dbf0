using System;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// A mouse event on a report layout.
    /// </summary>
    public class ReportingMouseEventArgs : EventArgs
    {
        public ReportingMouseEventArgs(MouseClickEvent mouseEvent)
        {
            MouseEvent = mouseEvent;
        }

        public MouseClickEvent MouseEvent { get; private set; }
    }
}
