namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System;

    /// <summary>
    /// Parameter für Event, der geworfen wird, bevor ein Import angefangen hat
    /// </summary>
    public class ImportStartingEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Prototyp für ein ImportStarting-Event
    /// </summary>
    public delegate void ImportStartingEventHandler(object sender, ImportStartingEventArgs args);
}
