namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// This interface allows to add a traffic analyzer to the workspace. 
    /// </summary>
    public interface ITrafficAnalyzerWorkspace
    {
        /// <summary>
        /// Adds a traffic analyzer.
        /// </summary>
        /// <returns>a ITrafficAnalyzer</returns>
        ITrafficAnalyzer AddTrafficAnalyzer();

        /// <summary>
        /// Removes a traffic analyzer.
        /// </summary>
        /// <param name="trafficAnalyzerToRemove">The traffic analyzer to remove.</param>
        void RemoveTrafficAnalyzer(ITrafficAnalyzer trafficAnalyzerToRemove);
    }
}
