namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System;

    /// <summary>
    /// Parameter für Event, der geworfen wird, wenn ein Import beendet wird
    /// </summary>
    public class ImportFinishingEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Prototyp für ein ImportFinished-Event
    /// </summary>
    public delegate void ImportFinishingEventHandler(object sender, ImportFinishingEventArgs args);
}
