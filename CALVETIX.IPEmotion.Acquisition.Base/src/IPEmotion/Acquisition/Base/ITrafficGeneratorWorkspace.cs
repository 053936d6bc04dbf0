namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// This interface allows to add a traffic generator to the workspace.
    /// A traffic generator is affected by the security logic because it has a global function.
    /// Traffic generators are used for any generic (e.g. bus/Protocol) communication or outputs configurations.
    /// </summary>
    public interface ITrafficGeneratorWorkspace
    {
        /// <summary>
        /// Adds a channel output.
        /// </summary>
        /// <param name="channelOutputHandle">The handle of the channel.</param>
        /// <param name="channelId">The id of the channel.</param>
        /// <param name="dataSize">Size of the data.</param>
        /// <param name="data">The data.</param>
        /// <param name="frequency">The frequency.</param>
        void AddChannelOutput(ref int channelOutputHandle, uint channelId, ushort dataSize, byte[] data, double frequency);

        /// <summary>
        /// Removes a channel output.
        /// </summary>
        /// <param name="channelOutputHandle">The handle of the channel.</param>
        void RemoveChannelOutput(int channelOutputHandle);

        /// <summary>
        /// Determines whether is an acquisition is running.
        /// </summary>
        /// <returns>returns a boolean</returns>
        bool IsAcquisitionRunning();
    }
}
