namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Definition of the signature to signal a mouse-event on a control.
    /// </summary>
    /// <param name="sender">Reference to the object that fired the event.</param>
    /// <param name="e">Detailed data for this event.</param>
    public delegate void ReportingMouseEventHandler(object sender, ReportingMouseEventArgs e);
}
