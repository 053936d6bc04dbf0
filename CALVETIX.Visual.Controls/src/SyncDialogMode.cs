namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Legt die Art der Änderungs-Anzeige fest.
    /// </summary>
    public enum SyncDialogMode
    {
        /// <summary>
        /// Es wird nichts angezeigt.
        /// </summary>
        NoDialog,
        /// <summary>
        /// Es wird nur Informiert daß Änderungen am Parameter vorgenommen wurden.
        /// </summary>
        EditablePropertiesOnly,
        /// <summary>
        /// Es werden alle Änderungen am Parameter schrittweise dargestellt.
        /// </summary>
        AllChanges
    }
}
