namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Signature for event on extended mode changed.
    /// </summary>
    /// <param name="source">The object that changed.</param>
    /// <param name="e">The old and new extended mode.</param>
    public delegate void ExtendedChangedEventHandler(object source, ExtendedChangedEventArgs e);
}
