namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines Steuergeräts
    /// </summary>
    public interface IMalEcu : IMalNode
    {
    }
}
