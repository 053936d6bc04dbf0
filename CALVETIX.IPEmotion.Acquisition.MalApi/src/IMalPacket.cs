namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines Pakets: a channel that carries a block of data.
    /// </summary>
    public interface IMalPacket : IMalChannel, IMalNode
    {
    }
}
