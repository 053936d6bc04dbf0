namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Definition of the signature for notifying about changes of the display base property of an object.
    /// </summary>
    /// <param name="source">The changing object.</param>
    /// <param name="e">The new values.</param>
    public delegate void DisplayBaseChangedEventHandler(object source, DisplayBaseChangedEventArgs e);
}
