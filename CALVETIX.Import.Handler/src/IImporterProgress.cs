namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Progress bar used to signal the importers workload
    /// </summary>
    public interface IImporterProgress
    {
        /// <summary>
        /// Called when one element is imported
        /// </summary>
        void PerformStep();

        /// <summary>
        /// Sets the number of maximum element to import
        /// </summary>
        /// <param name="max"></param>
        void SetProgressMaximum(int max);
    }
}
