namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Base data passed to and from a background job.
    /// </summary>
    public class ThreadExchangeData
    {
        /// <summary>
        /// Operation result
        /// </summary>
        public uint Result
        {
            get;
            set;
        }

        /// <summary>
        /// ImportExport mode
        /// </summary>
        public ushort Mode
        {
            get;
            set;
        }
    }
}
