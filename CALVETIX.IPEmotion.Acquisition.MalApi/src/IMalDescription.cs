namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface der MAL-Beschreibung: what the device plug-in's description file declares.
    /// </summary>
    public interface IMalDescription
    {
    }
}
