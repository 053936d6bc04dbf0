namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Defines the signature for notifying about changes of the CanFd property.
    /// </summary>
    /// <param name="source">The object that invoked the event.</param>
    /// <param name="e">The values of the event that occurred.</param>
    public delegate void CanFdChangedEventHandler(object source, CanFdChangedEventArgs e);
}
