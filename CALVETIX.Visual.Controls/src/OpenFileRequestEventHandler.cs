using System;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Signature definition for notifying about requests to open files.
    /// </summary>
    /// <param name="sender">Object that fired the event.</param>
    /// <param name="e">Detailed data for this event.</param>
    public delegate void OpenFileRequestEventHandler(object sender, EventArgs e);
}
