using System;

namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Represents a method that handles IAcquisitionWorkspace.OperationFinished event.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">EventArgs instance. This parameter is always System.Empty.</param>
    public delegate void OperationFinishedEventHandler(object sender, EventArgs e);
}
