namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// The option class of a device plug-in: called from the plug-in's option dialog.
    /// </summary>
    public interface IMalOptionExtension
    {
        /// <summary>
        /// Set by the host after the object is created.
        /// </summary>
        IMalDescription MalDescription { get; set; }

        /// <summary>
        /// Calls the named function and returns its result text.
        /// </summary>
        string CallFunction(string functionName);
    }
}
