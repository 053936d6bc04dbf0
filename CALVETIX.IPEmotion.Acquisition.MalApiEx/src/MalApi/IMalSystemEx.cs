namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    public interface IMalSystemEx : IMalSystem, IMalNode
    {
        /// <summary>
        /// Exposed as a raw int code, not an enum.
        /// </summary>
        int ResetHardwareMode { get; }

        /// <summary>
        /// Export runtime system as *.rt file which is used for runtime applications like IPEconnect.
        /// </summary>
        /// <param name="preserveWhitespace">pass true if *.rt-file shall remain in the same format like the original file including whitespaces and comments, false will result in well formatted xml files.</param>
        void ExportSystemRt(string targetFileName, bool preserveWhitespace);


        /// <summary>
        /// Import runtime system by adjusting devices and their channels according to a system rt file.
        /// hint: special care is taken for the master sample rate to be restored to default value (if not specified)
        /// </summary>
        void ImportSystemRt(string sourceFileName);

    }
}
