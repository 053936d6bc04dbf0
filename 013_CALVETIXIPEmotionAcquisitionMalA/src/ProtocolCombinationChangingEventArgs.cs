namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System.ComponentModel;

    /// <summary>
    /// Parameter für die Protokollkombination-Änderung-Eventhandler
    /// </summary>
    public class ProtocolCombinationChangingEventArgs : CancelEventArgs
    {
    }

    /// <summary>
    /// Prototyp für die Protokollkombination-Änderung-Eventhandler
    /// </summary>
    public delegate void ProtocolCombinationChangingEventHandler(object sender, ProtocolCombinationChangingEventArgs e);
}
