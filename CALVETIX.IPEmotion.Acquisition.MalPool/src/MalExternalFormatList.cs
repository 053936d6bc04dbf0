namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// This class is used to form a list of exisiting external formats that the MalExternalFormats can refer to when
    /// converting binary data.
    /// </summary>
    public class MalExternalFormatList : MalPoolObject
    {

    }
}
