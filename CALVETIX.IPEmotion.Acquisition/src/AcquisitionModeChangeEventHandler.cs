namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Represents a method that handles IAcquisitionWorkspace.AcquisitionModeChange event.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">AcquisitionModeChangeEventArgs instance containing data about acquisition mode.</param>
    public delegate void AcquisitionModeChangeEventHandler(object sender, AcquisitionModeChangeEventArgs e);
}
