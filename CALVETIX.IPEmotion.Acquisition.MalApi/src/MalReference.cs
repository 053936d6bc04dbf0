namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Referenztyp eines Blocks, passed with a reference change. No kind is named by the program
    /// yet, so the type has no members.
    /// </summary>
    public enum MalReference
    {
    }
}
