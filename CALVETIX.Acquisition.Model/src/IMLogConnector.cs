namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Marks a connector that can be logged by MLog.
    /// </summary>
    public interface IMLogConnector
    {
    }
}
