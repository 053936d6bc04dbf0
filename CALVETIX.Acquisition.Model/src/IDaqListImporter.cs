namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Daq list with the additional settings that are used while importing
    /// </summary>
	public interface IDaqListImporter : IDaqList
    {
        /// <summary>
        /// Indicates if the list is valid
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Sets the sample period of the list
        /// </summary>
        /// <param name="period"></param>
        void SetSamplePeriod(double period);

        /// <summary>
        /// Maximum number of polling channels
        /// </summary>
        int MaxPollingChannelCount { get; }

        /// <summary>
        /// Indicates if signals can be combined
        /// </summary>
        bool CanCombineSignals { get; }

        /// <summary>
        /// Indicates if the bit mask is considered
        /// </summary>
        bool ConsiderBitMask { get; }

        /// <summary>
        /// Indicates if signals can be split
        /// </summary>
        bool CanSplitSignals { get; }

        /// <summary>
        /// Key of the list
        /// </summary>
        string ListKey { get; set; }
	}
}
