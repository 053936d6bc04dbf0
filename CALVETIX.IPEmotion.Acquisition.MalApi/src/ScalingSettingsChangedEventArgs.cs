namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System;

    /// <summary>
    /// Parameter für die Kanalskalierung-Einstellungsänderung-Eventhandler
    /// </summary>
    public class ScalingSettingsChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Prototyp für die Kanalskalierung-Einstellungsänderung-Eventhandler
    /// </summary>
    public delegate void ScalingSettingsChangedEventHandler(object sender, ScalingSettingsChangedEventArgs e);
}
