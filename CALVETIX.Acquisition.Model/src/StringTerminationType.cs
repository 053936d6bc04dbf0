namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Termination of a variable sized string.
    /// </summary>
    public enum StringTerminationType
    {
        None,
        Zero
    }
}
