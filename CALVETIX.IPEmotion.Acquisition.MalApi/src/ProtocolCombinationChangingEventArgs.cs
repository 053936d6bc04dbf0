namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System.ComponentModel;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Parameter für die Protokollkombination-Änderung-Eventhandler
    /// </summary>
    public class ProtocolCombinationChangingEventArgs : CancelEventArgs
    {
        public ProtocolCombinationChangingEventArgs(ProtocolTypes combination)
        {
            Combination = combination;
        }

        /// <summary>The protocol combination the connector is about to take.</summary>
        public ProtocolTypes Combination { get; private set; }
    }

    /// <summary>
    /// Prototyp für die Protokollkombination-Änderung-Eventhandler
    /// </summary>
    public delegate void ProtocolCombinationChangingEventHandler(object sender, ProtocolCombinationChangingEventArgs e);
}
