namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer ODT (object descriptor table) of a DAQ list.
    /// </summary>
    public interface IMalOdt : IMalNode
    {
    }
}
