namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// CCP DAQ list as the importer fills it.
    /// </summary>
    public interface ICcpDaqListImporter : IDaqListImporter, ICcpDaqList
    {
    }
}
