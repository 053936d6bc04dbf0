namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface der Steuergerätekonfiguration of a bus connector.
    /// </summary>
    public interface IMalEcuConfiguration : IMalNode
    {
    }
}
