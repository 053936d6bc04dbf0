namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// A channel of the workspace that a scope or traffic analyzer reads.
    /// </summary>
    public interface IChannel
    {
    }
}
