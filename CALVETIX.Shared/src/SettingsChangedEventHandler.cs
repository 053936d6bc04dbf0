namespace CALVETIX.Shared
{
    /// <summary>
    /// Event handler for settings changes,
    /// e.g. Shared ApplicationSettings.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The argument class of the event.</param>
    public delegate void SettingsChangedEventHandler(
        object sender,
        SettingsChangedEventArgs e
        );


    // ##################################################################################
} //.. End Of Namespace
