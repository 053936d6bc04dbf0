namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Options of an application export of a service; none are defined, so null or an instance
    /// export alike.
    /// </summary>
    public class MalAppExportParameter
    {
    }
}
