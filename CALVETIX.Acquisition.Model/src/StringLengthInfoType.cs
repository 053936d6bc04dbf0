namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Length info of a variable sized string: none, fixed at design time, or prefixed in the data.
    /// </summary>
    public enum StringLengthInfoType
    {
        None,
        Fixed,
        Prefixed
    }
}
