namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Traffic data
    /// </summary>
    public interface ITrafficAnalyzerDrawDataChanged : ICanData
    {
        /// <summary>
        /// Array of data changed
        /// </summary>
        int[] DataChanged { get; }
        
        /// <summary>
        /// Gets or sets the message received. Separate counter for non-cyclic and cyclic messages.
        /// </summary>
        int MessageReceived { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether message received cyclic.
        /// </summary>
        bool MessageReceivedCyclic { get; set; }

        /// <summary>
        /// Array of cyclic changed
        /// </summary>
        bool[] CyclicChanged { get; }
    }
}
